/*
 * Runs the input screen of the form-control survey over a cross-section map, where the user picks
 * target points and then starts a control measurement ("測定") or a stakeout. Both buttons go
 * through CheckInputData, which writes the view's entries into the shared
 * GlobalData.SurveyFormCtrlLogic and rebuilds its TargetDataList from the view's stack list. Only
 * after that does it hand a TS fragment type and a GNSS fragment type to StartFragmentMeaasureEx.
 * If the station check fails, the station setup activity opens instead and nothing is measured.
 * The option menu also opens station setup, or steps to the previous or next cross section,
 * copying the view's XSection back to the shared logic and redrawing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class SurveyFormCtrlInputFragment : BaseXSectionMapFragment
    {
        /// <summary>
        /// The as cast yields null when Instance holds a view of another type.
        /// </summary>
        private SurveyFormCtrlInputView GetInstance()
        {
            return this.Instance as SurveyFormCtrlInputView;
        }

        /// <summary>
        /// 「測定」クリック(出来形座標指定＋納入面設定)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected async override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                // The measure fragment starts only when CheckInputData returns true; on false the
                // user stays on this screen.
                if (await CheckInputData())
                {
                    // Both the TS and GNSS fragment types are passed, so the same call serves
                    // either instrument.
                    await this.StartFragmentMeaasureEx(typeof(SurveyFormCtrlControlMeasureTSFragment),
                                                              typeof(SurveyFormCtrlControlMeasureGNSSFragment), false, true);
                }
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 入力データチェック
        /// </summary>
        /// <returns></returns>
        private async Task<bool> CheckInputData()
        {
            // If Instance is not a SurveyFormCtrlInputView, the check fails and the method returns
            // false at its end.
            if (this.GetInstance() is SurveyFormCtrlInputView view)
            {
                SurveyFormCtrlLogic data = GlobalData.SurveyFormCtrlLogic;
                // SetupData receives the current FormCtrlData, and its result replaces it, so the
                // view's entries are in place before validation.
                data.FormCtrlData = view.SetupData(data.FormCtrlData);
                // Validation uses the merged data together with the currently selected control
                // item.
                var result = await view.CheckInputData(data.FormCtrlData, view.ViewCtlItems.Item);
                // When validation fails, the method falls through to return false and the shared
                // TargetDataList is left as it was.
                if (result.Result)
                {
                    if (!await view.CheckStationSetup())    // TS,GNSSの選択変更で、照準局と出来形の間で矛盾が生じた場合
                    {
                        // The Bool flag travels to StationSetupActivity inside the intent, keyed
                        // by the full type name of ParcelableData; returning false afterwards
                        // stops the measurement from starting.
                        ParcelableData d = new ParcelableData();
                        d.Bool = true;
                        var intent = new Android.Content.Intent(this.Context, typeof(StationSetupActivity));
                        intent.PutExtra(typeof(ParcelableData).ToString(), d);
                        this.StartActivity(intent);
                        return false;
                    }
                    // 出来形計測点座標(複数)
                    data.TargetDataList = new System.Collections.Generic.List<FormCtrlSetup.TargetData>();
                    // The list is rebuilt from scratch on every check, so targets from an earlier
                    // pass are not kept. Stack entries whose Data is not a TargetData are skipped,
                    // so an empty stack gives an empty list and still passes.
                    foreach (SelectItemData item in view.ViewCtlItems.StackList)
                    {
                        var targetData = item.Data as FormCtrlSetup.TargetData;
                        if (targetData != null)
                        {
                            data.TargetDataList.Add(targetData);
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 「ステイクアウト」クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected async override void OnButtonLeftClick(object sender, EventArgs e)
        {
            try
            {
                if (await CheckInputData())
                {
                    await this.StartFragmentMeaasureEx(typeof(SurveyFormCtrlStakeoutMeasureTSFragment),
                                                              typeof(SurveyFormCtrlStakeoutMeasureGNSSFragment), false, true);
                }
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// The view comes from the shared logic rather than being built here, so it is the same
        /// object other screens work with.
        /// </summary>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.SurveyFormCtrlLogic.GetSurveyFormCtrlInputView();
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();
                // The control targets are set up again on every resume, after the base class has
                // resumed.
                this.GetInstance().InitialieCtlTarget();
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // The OK button is captioned as survey and the left button as stakeout, matching
                // the two click handlers below.
                this.VisibleButtonOK = true;
                this.VisibleButtonLeft = true;
                this.ButtonOKCaption = AppResources.CommonCaption_Survey;
                this.ButtonLeftCaption = AppResources.CommonCaption_Stakeout;
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnCadControlEntityClicked(List<CadEntity> entList, MouseEventArgs me)
        {
            try
            {
                base.OnCadControlEntityClicked(entList, me);
                if (this.GetInstance() is SurveyFormCtrlInputView view)
                {
                    // The clicked CAD entities go to the view to update the selection, and
                    // Invalidate redraws the map so the change shows.
                    view.SetEntitySelected(entList, me);
                    this.Invalidate();
                }
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                // The view and the shared logic are captured before the base handler runs.
                SurveyFormCtrlInputView view = this.GetInstance();
                SurveyFormCtrlLogic data = GlobalData.SurveyFormCtrlLogic;
                base.OnOptionsItemSelected(sender, e);
                // The item starts at 0 and is filled by GetMenuItem; the switch runs only when the
                // sender maps to a menu item.
                SurveyFormCtrlInputView.OptionMenuItem item = 0;
                if (ObveDex.Mobile.Common.SelectItemData.GetMenuItem(sender, ref item))
                {
                    switch (item)
                    {
                        case SurveyFormCtrlInputView.OptionMenuItem.StationSetup:
                            {
                                // This opens station setup the same way as the failed station
                                // check in CheckInputData.
                                ParcelableData d = new ParcelableData();
                                d.Bool = true;
                                var intent = new Android.Content.Intent(this.Context, typeof(StationSetupActivity));
                                intent.PutExtra(typeof(ParcelableData).ToString(), d);
                                this.StartActivity(intent);
                            }
                            break;
                        case SurveyFormCtrlInputView.OptionMenuItem.PrevXc:    // 前Xc
                            {
                                // A false result means there is no earlier section, so the shared
                                // data and the drawing stay as they are.
                                if (!view.GetPrevData())
                                    break;
                                // The shared logic takes the view's new section, so later screens
                                // work on the same cross section.
                                data.XSection = view.XSection;
                                this.ReDrawXSection();
                                break;
                            }
                        case SurveyFormCtrlInputView.OptionMenuItem.NextXc:    // 次Xc
                            {
                                // A false result means there is no later section, so nothing
                                // changes.
                                if (!view.GetNextData())
                                    break;
                                data.XSection = view.XSection;
                                this.ReDrawXSection();
                                break;
                            }
                    } 
                }
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Copies the view's Index into ParcelableData, redraws the cross-section CAD control from
        /// the view, then invalidates so the new section shows.
        /// </summary>
        private void ReDrawXSection()
        {
            var view = this.GetInstance();
            this.ParcelableData.Index = view.Index;
            view.OnCadControlDrawBase(CadControlImageView.XSectionCadControl);
            this.Invalidate();
        }
    }
}
