/*
 * The settings tab for cross-section width points after the first, with its view taken from the
 * shared edit logic. OK runs the view's work and opens the measure fragment with its flag set to
 * false. Incoming parcel data with ID 255 triggers that OK path straight away. The options menu
 * can move to the next cross-section, reset the station or open pole management, and the close
 * item ends the cross-section before finishing the module. Every handler catches exceptions and
 * shows them through MesBox.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class SurveyXSectionWidthNormalPrmFragment : BaseReferencePositionFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            SurveyXSectionWidthPointTypeNormalView View = GlobalData.SurveyXSectionEditLogic.GetSurveyXSectionWidthPointTypeNormalView();
            BackKeyMode = BackKeyType.None; //戻るキー経由でListへ戻る必要あり

            return View;
        }
        protected override void OnGetParcelableData()
        {
            try
            {
                // The data is stored in the ParcelableData field, which the OK handler later
                // overwrites with its own outgoing data.
                ParcelableData = GetParcelableExtraEx();

                // With ID 255 the page does not wait for the user. OK is invoked with this
                // fragment as the sender, so the view's work runs and the measure fragment opens
                // at once. Null data or any other ID leaves the page waiting for input.
                if (ParcelableData != null && ParcelableData.ID == 255)
                {
                    OnButtonOKClick(this, EventArgs.Empty);
                }
            }
            catch (Exception Ex)
            {
                MesBox.ShowUnexpected(Ex);
            }
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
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
                if (Instance is SurveyXSectionWidthPointTypeNormalView View)
                {
                    View.DoWork();

                    ParcelableData = new ParcelableData();
                    // False tells the measure fragment this is not the first measurement; the
                    // first point page passes true.
                    ParcelableData.Bool = false;

                    StartFragmentEx(typeof(SurveyXSectionWidthMeasureFSFragment), ParcelableData);
                }
            }
            catch (Exception Ex)
            {
                MesBox.ShowUnexpected(Ex);
            }
        }
        protected override async void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                // The base handler runs first, and menu IDs this page does not know fall to the
                // default case.
                base.OnOptionsItemSelected(sender, e);
                SurveyXSectionWidthPointTypeNormalView.OptionMenuItem MenuID;
                if (Instance is SurveyXSectionWidthPointTypeNormalView View &&
                    sender.GetMenuItem(out MenuID))
                {
                    switch (MenuID)
                    {
                        case SurveyXSectionWidthPointTypeNormalView.OptionMenuItem.NextXSection:
                            // The points are cleared and the type is switched only when
                            // NextXSecMain returns true; a false result leaves the current
                            // cross-section untouched.
                            if (await SurveyXSectionWidthPointTypeNormalView.NextXSecMain(GlobalData.SurveyXSectionEditLogic.XSecData))
                            {
                                //現状の横断は初期化
                                GlobalData.SurveyXSectionEditLogic.XSecManageData.InitXMeasurePntsData();
                                //強制的に未登録の現況横断へ変更
                                GlobalData.SurveyXSectionEditLogic.SetXSectionManageType(XSectionManageType.Unregister);
                                BackToFragmentEx(typeof(DataEditXSecWidthXSecManagerFragment));
                                // The display type is set after BackToFragmentEx: Main here and
                                // Station in the reset case, so the two paths leave different
                                // display types in the shared edit logic.
                                GlobalData.SurveyXSectionEditLogic.XSectionDisplayType =
                                    SurveyXSectionEditLogic.SurveyXSectionDisplayType.Main;
                            }
                            break;
                        case SurveyXSectionWidthPointTypeNormalView.OptionMenuItem.StationReset:
                            if (await MesBox.ShowQuestionAsync(AppResources.XSectionMessage_StationSetup))
                            {
                                BackToFragmentEx(typeof(DataEditXSecWidthXSecManagerFragment));
                                GlobalData.SurveyXSectionEditLogic.XSectionDisplayType =
                                    SurveyXSectionEditLogic.SurveyXSectionDisplayType.Station;
                            }
                            break;
                        case SurveyXSectionWidthPointTypeNormalView.OptionMenuItem.ShowPoleManage:
                            StartFragmentEx(typeof(SurveyXSectionWidthPoleManageFragment));
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception Ex)
            {
                MesBox.ShowUnexpected(Ex);
            }
        }
        protected override async void OnOptionsItemAppCloseSelected(object sender, EventArgs e)
        {
            try
            {
                // FinishModule runs only if EndXSection returns true; otherwise the page stays
                // open.
                if (await GlobalData.SurveyXSectionEditLogic.XSecData.EndXSection())
                {
                    FinishModule();
                }
            }
            catch (Exception Ex)
            {
                MesBox.ShowUnexpected(Ex);
            }
        }

    }
}
