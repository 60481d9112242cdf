/*
 * Hosts the BS measurement screen, whose view the shared SurveyXSectionEditLogic builds from the
 * global TSControl and TargetSetData. Pressing OK runs the view's own work, returns to the manager
 * fragment and sets the display type to XS_BS.
 */
using System;
using Android.Content;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    //-------------------------------------------------------------------------
    // 幅員測設−BSフラグメントクラスです。
    //-------------------------------------------------------------------------
    public class SurveyXSectionWidthMeasureBSFragment : BaseMeasureTSFragment
    {
        //-------------------------------------------------------------------------
        // 継承フラグメントでオーバーロードされたビュークラスを作成します。
        // dataCenter   : TrsmobileC.DLLのDataCenterクラスインスタンス
        // 【戻値】     : ビュークラスインスタンス
        //-------------------------------------------------------------------------
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // ビュークラスインスタンスを返します。
            return GlobalData.SurveyXSectionEditLogic.GetSurveyXSectionWidthMeasureBSView(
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
                // If Instance is not a SurveyXSectionWidthMeasureBSView, the OK press does
                // nothing.
                if (Instance is SurveyXSectionWidthMeasureBSView view)
                {
                    // ビューのOKボタンクリック時処理を実行
                    view.DoWork();

                    BackToFragmentEx(typeof(DataEditXSecWidthXSecManagerFragment));

                    // Here the display type is written after BackToFragmentEx is called, and the
                    // value is XS_BS rather than the BM screen's XS_BS_BM.
                    GlobalData.SurveyXSectionEditLogic.XSectionDisplayType =
                        SurveyXSectionEditLogic.SurveyXSectionDisplayType.XS_BS;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
