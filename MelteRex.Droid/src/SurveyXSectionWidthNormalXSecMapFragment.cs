/*
 * Shows the normal map screen of width management, whose view comes from the shared
 * SurveyXSectionEditLogic with flags false and true. Incoming parcel data may disable the back
 * key. Option items move to the next section, finish after confirmation, or open pole management,
 * each acting through the shared logic on GlobalData. App close asks EndXSection and finishes the
 * module only on a true result.
 */
using System;
using Android.Content;
using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    //-------------------------------------------------------------------------
    // 横断幅員管理-通常フラグメントクラスです。
    //-------------------------------------------------------------------------
    public class SurveyXSectionWidthNormalXSecMapFragment : BaseXSecWidthMapFragment
    {
        //-------------------------------------------------------------------------
        // 継承フラグメントでオーバーロードされたビュークラスを作成します。
        // dataCenter   : TrsmobileC.DLLのDataCenterクラスインスタンス
        // 【戻値】     : ビュークラスインスタンス
        //-------------------------------------------------------------------------
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // ビュークラスインスタンスを返します。
            return GlobalData.SurveyXSectionEditLogic.GetSurveyXSectionWidthPoleManageView(false, true);
        }

        //-------------------------------------------------------------------------
        // 引継ぎデータを取得処理
        //-------------------------------------------------------------------------
        protected override void OnGetParcelableData()
        {
            try
            {
                // Null data or a false Bool leaves the back key as it was; only a true Bool turns
                // it off.
                ParcelableData parcelableData = GetParcelableExtraEx();

                // 有効な値の場合
                if (parcelableData != null)
                {
                    // 杭点管理から戻る場合
                    if (parcelableData.Bool)
                    {
                        // 端末の機能ボタンによる戻る処理を無効化する
                        BackKeyMode = BackKeyType.None;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        //-------------------------------------------------------------------------
        // オプションメニュー_アイテム選択時処理
        // sender   : コントロール
        // e        : イベント情報
        //-------------------------------------------------------------------------
        protected override async void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                // The base handler runs first; the checks below act only when Instance is a
                // SurveyXSectionWidthPoleManageView and the sender maps to one of its option
                // items.
                base.OnOptionsItemSelected(sender, e);

                // 測点未設置 / 計測終了 / 杭点管理
                if (Instance is SurveyXSectionWidthPoleManageView)
                {
                    // オプションメニュー押下情報取得
                    if (sender.GetMenuItem(out SurveyXSectionWidthPoleManageView.OptionMenuItem menuItem))
                    {
                        switch (menuItem)
                        {
                            case SurveyXSectionWidthPoleManageView.OptionMenuItem.NEXT:
                                // On a true result from NextXSecMain the steps run in this order:
                                // reset the measure points, set the NORMAL manage type, return to
                                // the manager fragment, then set FS_2WIDTH. A false result changes
                                // nothing, as on the FS measurement screen.
                                if (await SurveyXSectionWidthPointTypeNormalView.NextXSecMain(
                                    GlobalData.SurveyXSectionEditLogic.XSecData))
                                {
                                    // 基準杭点管理データを初期化
                                    GlobalData.SurveyXSectionEditLogic.XSecManageData.InitXMeasurePntsData();

                                    // 通常管理表示区分を検測に設定
                                    GlobalData.SurveyXSectionEditLogic.SetXSectionManageType(XSectionManageType.NORMAL);

                                    // 幅員データ入力編集(横断管理)フラグメントに戻る
                                    BackToFragmentEx(typeof(DataEditXSecWidthXSecManagerFragment));

                                    // 横断幅員計測点表示切替フラグを地図に設定
                                    GlobalData.SurveyXSectionEditLogic.XSectionDisplayType =
                                        SurveyXSectionEditLogic.SurveyXSectionDisplayType.FS_2WIDTH;
                                }
                                break;

                            case SurveyXSectionWidthPoleManageView.OptionMenuItem.FINISH:
                                // A declined confirmation leaves this screen and its display type
                                // as they are; confirming returns to the manager fragment and sets
                                // XS_BS_BM.
                                if (await MesBox.ShowQuestionAsync(AppResources.XSectionMessage_StationSetup))
                                {
                                    BackToFragmentEx(typeof(DataEditXSecWidthXSecManagerFragment));

                                    // 横断幅員計測点表示切替フラグを地図に設定
                                    GlobalData.SurveyXSectionEditLogic.XSectionDisplayType =
                                        SurveyXSectionEditLogic.SurveyXSectionDisplayType.XS_BS_BM;
                                }
                                break;

                            // 「杭点管理」
                            case SurveyXSectionWidthPoleManageView.OptionMenuItem.POLE:
                                // POLE opens pole management with no confirmation, leaving shared
                                // state untouched.
                                StartFragmentEx(typeof(SurveyXSectionWidthPoleManageFragment));
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        //-------------------------------------------------------------------------
        // アプリ終了時処理
        // sender   : イベント発行元
        // e        : メニュー選択情報
        //-------------------------------------------------------------------------
        protected override async void OnOptionsItemAppCloseSelected(object sender, EventArgs e)
        {
            // 基準杭点終了
            try
            {
                // Unlike the FS screen, no parcel flag is checked here: EndXSection alone decides,
                // and the module finishes only when it returns true.
                if (await GlobalData.SurveyXSectionEditLogic.XSecData.EndXSection())
                {
                    FinishModule();
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including those raised after the awaited EndXSection, are shown here
                // instead of leaving the async void method.
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
