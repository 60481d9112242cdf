/*
 * Drives the FS measurement screen, which runs as a first pass or a later pass depending on the
 * Bool in the passed parcel data, and counts as first when no data arrives. The shared
 * SurveyXSectionEditLogic builds the view, whose MeasureAndRecord event is wired to the base OK
 * click handler, and the OK button is shown with a record caption. After each recording, a first
 * pass returns to the manager fragment with FS_WIDTH display, while a later pass resets the OK
 * button and rebuilds the measure pages in place. Option items move to the next section, finish
 * after confirmation, or open pole management; app close depends on the same parcel flag.
 */
using System;
using Android.Content;
using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    //-------------------------------------------------------------------------
    // 幅員測設−FSフラグメントクラスです。
    //-------------------------------------------------------------------------
    public class SurveyXSectionWidthMeasureFSFragment : BaseMeasureTSFragment
    {
        //-------------------------------------------------------------------------
        // 継承フラグメントでオーバーロードされたビュークラスを作成します。
        // dataCenter   : TrsmobileC.DLLのDataCenterクラスインスタンス
        // 【戻値】     : ビュークラスインスタンス
        //-------------------------------------------------------------------------
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // ParcelableData is kept on the fragment because OnOptionsItemAppCloseSelected reads
            // it again later.
            ParcelableData = GetParcelableExtra();

            // Missing parcel data counts as a first pass: null gives true, otherwise the passed
            // Bool decides.
            var isFirst = ParcelableData != null ? ParcelableData.Bool : true;

            var view = GlobalData.SurveyXSectionEditLogic.GetSurveyXSectionWidthMeasureFSView(
                GlobalData.TSControl,
                GlobalData.TargetSetData,
                isFirst);

            // Each new view gets the base OnButtonOKClick handler on its MeasureAndRecord event,
            // tying the view's record request to the fragment's OK handling.
            view.MeasureAndRecord += OnButtonOKClick;

            // ビュークラスインスタンスを返します。
            return view;
        }

        //-------------------------------------------------------------------------
        // フラグメント開始時処理
        //-------------------------------------------------------------------------
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // The OK button is shown and captioned after base.OnStart, so on this screen it
                // reads as a record action.
                VisibleButtonOK = true;
                ButtonOKCaption = AppResources.CommonCaption_Record;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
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
                // If Instance is not a SurveyXSectionWidthMeasureFSView, the OK press does
                // nothing.
                if (Instance is SurveyXSectionWidthMeasureFSView view)
                {
                    view.DoWork();

                    // The branch is decided by the view's IsFirst, read after DoWork has run.
                    if (view.IsFirst)
                    {
                        BackToFragmentEx(typeof(DataEditXSecWidthXSecManagerFragment));

                        GlobalData.SurveyXSectionEditLogic.XSectionDisplayType =
                            SurveyXSectionEditLogic.SurveyXSectionDisplayType.FS_WIDTH;
                    }
                    else
                    {
                        // 初期化
                        view.ButtonOK.Enabled = view.MeasureOK || view.InitialButtonOKEnabled;
                        // The view's button and the fragment's OK state get the same value:
                        // enabled when a measurement succeeded or the view's initial setting
                        // allows it, so MeasureOK false with InitialButtonOKEnabled true still
                        // enables OK.
                        EnabledButtonOK = view.MeasureOK || view.InitialButtonOKEnabled;

                        // 画面ページリスト再初期化
                        ReinitializeViewPager(view.MeasurePageList);
                        // Pages are rebuilt from the view's MeasurePageList and the title is
                        // refreshed, keeping the user on this screen for the next recording.
                        TitleMessageView.Text = view.TitleMessage.TextMain;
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
        // sender   : イベント発行元
        // e        : メニュー選択情報
        //-------------------------------------------------------------------------
        protected override async void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                // The base handler runs first for every item; the switch below adds only the
                // FS-specific items.
                base.OnOptionsItemSelected(sender, e);

                // 計測終了 / 幅員データ一覧
                if (Instance is SurveyXSectionWidthMeasureFSView view)
                {
                    if (sender.GetMenuItem(out SurveyXSectionWidthMeasureFSView.OptionMenuItem menuItem))
                    {
                        switch (menuItem)
                        {
                            case SurveyXSectionWidthMeasureFSView.OptionMenuItem.NEXT:
                                // Only when NextXSecMain returns true for the current XSecData are
                                // the measure points reset, the manage type set to NORMAL, the
                                // manager fragment returned to and FS_2WIDTH set; a false result
                                // leaves everything unchanged.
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

                            case SurveyXSectionWidthMeasureFSView.OptionMenuItem.FINISH:
                                // Declining the question keeps this screen and the current display
                                // type.
                                if (await MesBox.ShowQuestionAsync(AppResources.XSectionMessage_StationSetup))
                                {
                                    BackToFragmentEx(typeof(DataEditXSecWidthXSecManagerFragment));

                                    // 横断幅員計測点表示切替フラグを地図に設定
                                    GlobalData.SurveyXSectionEditLogic.XSectionDisplayType =
                                        SurveyXSectionEditLogic.SurveyXSectionDisplayType.XS_BS_BM;
                                }

                                break;

                            // 「杭点管理」
                            case SurveyXSectionWidthMeasureFSView.OptionMenuItem.POLE:
                                // POLE opens pole management with no confirmation and no change to
                                // shared state.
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
            // 起動元フラグの引数構造体が取得できない場合
            if (ParcelableData == null || ParcelableData.Bool)
            {
                // With no parcel data, or a true Bool marking a first pass, the base app-close
                // handling applies.
                base.OnOptionsItemAppCloseSelected(sender, e);
            }
            // 起動元フラグの引数構造体が取得できた場合
            else
            {
                // On a later pass, the module finishes only when EndXSection on the shared
                // XSecData returns true.
                if (await GlobalData.SurveyXSectionEditLogic.XSecData.EndXSection())
                {
                    FinishModule();
                }
            }
        }

        //-------------------------------------------------------------------------
        // 計測準備ボタンクリック時処理
        // parcelableData   : フラグメントに渡すパラメータクラス
        //-------------------------------------------------------------------------
        protected override void OnMeasureSettingClick(ParcelableData parcelableData)
        {
            try
            {
                // The given parcel data is passed on unchanged to the TS measure-setting fragment,
                // through StartFragment rather than StartFragmentEx.
                StartFragment(typeof(SurveyXSectionMeasureSettingTSFragment), parcelableData);
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }
}
