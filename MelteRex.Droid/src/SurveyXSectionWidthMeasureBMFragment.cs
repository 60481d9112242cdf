/*
 * Hosts the BM measurement screen, whose view the shared SurveyXSectionEditLogic builds from the
 * global TSControl and TargetSetData. Pressing OK runs the view's own work, sets the display type
 * to XS_BS_BM and returns to the manager fragment.
 */
using System;
using Android.Content;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    //-------------------------------------------------------------------------
    // 幅員測設−BMフラグメントクラスです。
    //-------------------------------------------------------------------------
    public class SurveyXSectionWidthMeasureBMFragment : BaseMeasureTSFragment
    {
        //-------------------------------------------------------------------------
        // 継承フラグメントでオーバーロードされたビュークラスを作成します。
        // dataCenter   : TrsmobileC.DLLのDataCenterクラスインスタンス
        // 【戻値】     : ビュークラスインスタンス
        //-------------------------------------------------------------------------
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // ビュークラスインスタンスを返します。
            return GlobalData.SurveyXSectionEditLogic.GetSurveyXSectionWidthMeasureBMView(
                GlobalData.TSControl,
                GlobalData.TargetSetData);
        }

        //-------------------------------------------------------------------------
        // OKボタンクリック時処理
        // sender   : イベント発行元
        // e        : ボタンクリック情報
        //-------------------------------------------------------------------------
        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                // If Instance is not a SurveyXSectionWidthMeasureBMView, the OK press does
                // nothing.
                if (Instance is SurveyXSectionWidthMeasureBMView view)
                {
                    // ビューのOKボタンクリック時処理を実行
                    view.DoWork();

                    // The display type is stored on the shared logic rather than on the view, so
                    // the value outlives this fragment after the return below; here it is set
                    // before navigating back.
                    GlobalData.SurveyXSectionEditLogic.XSectionDisplayType =
                        SurveyXSectionEditLogic.SurveyXSectionDisplayType.XS_BS_BM;

                    BackToFragmentEx(typeof(DataEditXSecWidthXSecManagerFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
