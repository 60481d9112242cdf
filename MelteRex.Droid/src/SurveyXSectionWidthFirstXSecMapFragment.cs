/*
 * Shows the starting map screen of the width management flow, taking its view from the shared
 * SurveyXSectionEditLogic with both flags false. Before display, incoming parcel data can switch
 * off the device back key. On start, the base start runs before the buttons' visibility is set.
 */
using System;
using Android.Content;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    //-------------------------------------------------------------------------
    // 横断幅員管理-開始フラグメントクラスです。
    //-------------------------------------------------------------------------
    public class SurveyXSectionWidthFirstXSecMapFragment : BaseXSecWidthMapFragment
    {
        //-------------------------------------------------------------------------
        // 継承フラグメントでオーバーロードされたビュークラスを作成します。
        // dataCenter   : TrsmobileC.DLLのDataCenterクラスインスタンス
        // 【戻値】     : ビュークラスインスタンス
        //-------------------------------------------------------------------------
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // ビュークラスインスタンスを返します。
            return GlobalData.SurveyXSectionEditLogic.GetSurveyXSectionWidthPoleManageView(false, false);
        }

        //-------------------------------------------------------------------------
        // データ受け取り前処理
        //-------------------------------------------------------------------------
        protected override void OnGetParcelableData()
        {
            try
            {
                ParcelableData parcelableData = GetParcelableExtraEx();

                // 有効な値の場合
                if (parcelableData != null)
                {
                    // A true Bool sets BackKeyMode to None; null parcel data or a false Bool keeps
                    // the back-key behavior set elsewhere.
                    if (parcelableData.Bool)
                    {
                        // 端末の機能ボタンによる戻る処理を無効化する
                        BackKeyMode = BackKeyType.None;
                    }
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        //-------------------------------------------------------------------------
        // フラグメント開始時処理
        //-------------------------------------------------------------------------
        public override void OnStart()
        {
            try
            {
                base.OnStart();

                // Button visibility is applied only after the base start has run.
                OnVisibleButton();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
