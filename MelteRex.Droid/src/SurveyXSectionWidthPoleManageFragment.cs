/*
 * Shows the pole management map screen, whose view comes from the shared SurveyXSectionEditLogic
 * with flags true and false, and lets the user add, edit or delete pole entries. The OK button,
 * captioned Add, and the popup Edit item both open DataEditXSecWidthDataEditPoleFragment with a
 * ParcelableData built from the view. An add uses Int 0 and the view's PrevPointID, while an edit
 * uses the selected entry's XSTapeOffsetID and XMeasurePntID. Delete reads the current viewport,
 * asks the view to delete, and zooms to the measure points only when the deletion reports success.
 * App close finishes the module only when EndXSection returns true.
 */
using System;
using Android.Content;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    //-------------------------------------------------------------------------
    // 横断幅員管理-杭点管理フラグメントクラスです。
    //-------------------------------------------------------------------------
    public class SurveyXSectionWidthPoleManageFragment : BaseXSecWidthMapFragment
    {
        //-------------------------------------------------------------------------
        // 継承フラグメントでオーバーロードされたビュークラスを作成します。
        // dataCenter   : TrsmobileC.DLLのDataCenterクラスインスタンス
        // 【戻値】     : ビュークラスインスタンス
        //-------------------------------------------------------------------------
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // ビュークラスインスタンスを返します。
            return GlobalData.SurveyXSectionEditLogic.GetSurveyXSectionWidthPoleManageView(true, false);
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
                // reads as an add action.
                VisibleButtonOK = true;
                ButtonOKCaption = AppResources.CommonCaption_Add;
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
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                // A fresh ParcelableData replaces the fragment's property on every OK press, even
                // if Instance turns out not to be the pole view.
                ParcelableData = new ParcelableData();

                if (Instance is SurveyXSectionWidthPoleManageView view)
                {
                    // Int 0 marks the add case here; the edit path puts the selected entry's
                    // XSTapeOffsetID in the same field.
                    ParcelableData.Int = 0;
                    // ID takes the view's PrevPointID on add, where the edit path uses the
                    // selected entry's XMeasurePntID.
                    ParcelableData.ID = view.PrevPointID;
                    // Pressure carries the view's XMeasurePntsID on both the add and the edit
                    // path.
                    ParcelableData.Pressure = view.XMeasurePntsID;
                    // The point name is looked up with the Int just set, so an add asks
                    // GetPointName for 0.
                    ParcelableData.String = view.GetPointName(ParcelableData.Int);

                    StartFragmentEx(typeof(DataEditXSecWidthDataEditPoleFragment), ParcelableData);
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
                // The module finishes on close only when EndXSection on the shared XSecData
                // returns true.
                if (await GlobalData.SurveyXSectionEditLogic.XSecData.EndXSection())
                {
                    FinishModule();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        //-------------------------------------------------------------------------
        // 一覧表のアイテムメニューをクリックするメソッドです。
        // sender	: イベント発生元
        // e		: イベント情報
        //-------------------------------------------------------------------------
        protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
            try
            {
                // The base popup handling runs first; only Edit and Delete are handled here, and
                // other values do nothing.
                base.OnPopupMenu_ItemClick(sender, e);

                // 「編集」
                // 「削除」
                if (sender.GetMenuItem(out SurveyXSectionWidthPoleManageView.PopupMenuItem menuItem))
                {
                    switch (menuItem)
                    {
                        case SurveyXSectionWidthPoleManageView.PopupMenuItem.Edit:
                            // Edit and Delete are called directly with this fragment as sender and
                            // empty args, and neither method reads them.
                            ItemMenuClick_Edit(this, EventArgs.Empty);
                            break;

                        case SurveyXSectionWidthPoleManageView.PopupMenuItem.Delete:
                            ItemMenuClick_Delete(this, EventArgs.Empty);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        //-------------------------------------------------------------------------
        // 一覧表 ポップアップメニュー 削除クリック時処理
        // sender   : イベント発行元
        // e        : ボタンクリック情報
        //-------------------------------------------------------------------------
        private async void ItemMenuClick_Delete(object sender, EventArgs e)
        {
            try
            {
                // The viewport is read before the awaited delete, and ZoomWindow runs only if
                // DeletePoleData returns true; a false result leaves the drawing untouched.
                if (Instance is SurveyXSectionWidthPoleManageView view)
                {
                    // 現在の表示範囲を取得
                    GetCurrentViewport();

                    // 杭点管理データを削除
                    if (await view.DeletePoleData())
                    {
                        // 計測点に合わせた範囲で描画
                        ZoomWindow();
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        //-------------------------------------------------------------------------
        // 一覧表 ポップアップメニュー 編集クリック時処理
        // sender   : イベント発行元
        // e        : ボタンクリック情報
        //-------------------------------------------------------------------------
        private void ItemMenuClick_Edit(object sender, EventArgs e)
        {
            try
            {
                if (Instance is SurveyXSectionWidthPoleManageView view)
                {
                    ParcelableData parceData = new ParcelableData();

                    // Int, ID and String all come from view.SelectedData, while Pressure is still
                    // taken from the view's XMeasurePntsID, as on add.
                    parceData.Int = view.SelectedData.XSTapeOffsetID;
                    parceData.Pressure = view.XMeasurePntsID;
                    parceData.ID = view.SelectedData.XMeasurePntID;
                    parceData.String = view.GetPointName(view.SelectedData.XSTapeOffsetID);

                    // A local parcel is used, unlike the add path, so the fragment's
                    // ParcelableData property keeps its value.
                    StartFragmentEx(typeof(DataEditXSecWidthDataEditPoleFragment), parceData);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
