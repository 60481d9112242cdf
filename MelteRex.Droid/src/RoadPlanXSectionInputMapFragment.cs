/*
 * Runs the map screen for placing cross-section survey data. The view starts from the incoming
 * parcel ID and the cross-section held in GlobalData.SelectData.XSection. Tapping or selecting CAD
 * entities updates the view's selection, and the view may open a popup to edit, insert or delete.
 * Before going to the parameter input or offset screen, the view's cross-section is written back
 * to GlobalData.SelectData.XSection, where those screens read it. The center button runs the
 * view's DoWork behind a progress dialog and is enabled only while IsEditXSection holds.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// 横断測量データ配置画面基底クラス
    /// </summary>
    public class RoadPlanXSectionInputMapFragment : BaseSelectMapFragment
    {
        #region メソッド

        #region OnStart

        /// <summary>
        /// 開始処理
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();

                // ボタンの表示
                VisibleButtonOK = true;
                // OK becomes the Add button and the center button shows the Record2 caption.
                // Whether the center button is enabled is decided in OnResume.
                ButtonOKCaption = AppResources.CommonCaption_Add;
                VisibleButtonCenter = true;
                ButtonCenterCaption = AppResources.CommonCaption_Record2;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion OnStart

        #region OnCreateInstance

        /// <summary>
        /// インスタンスを作成
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <returns>作成したインスタンス</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // インスタンスを作成
            RoadPlanXSectionInputMapView view = new RoadPlanXSectionInputMapView(dataCenter, null);

            // データを初期化
            InitializeView(view);

            // Returned only after InitializeView has given the view its cross-section and starting
            // ID.
            return view;
        }

        /// <summary>
        /// データを初期化
        /// </summary>
        /// <param name="instance">対象インスタンス</param>
        private void InitializeView(RoadPlanXSectionInputMapView instance)
        {
            ParcelableData = GetParcelableExtraEx();
            // Reads the data this screen was started with; with no parcel, the ID defaults to 0.
            int id = ParcelableData != null ? ParcelableData.ID : 0;
            // The view starts from the globally held cross-section. Its own copy is written back
            // to GlobalData before each move to another screen.
            instance.XSection = GlobalData.SelectData.XSection;

            // データの初期化
            instance.InitializeView(id);
        }

        #endregion OnCreateInstance

        #region OnResume

        /// <summary>
        /// 描画再開
        /// </summary>
        public override void OnResume()
        {
            try
            {
                base.OnResume();

                RoadPlanXSectionInputMapView instance = Instance as RoadPlanXSectionInputMapView;
                if (instance != null)
                {
                    // Re-evaluated on every resume, including on return from a screen this one
                    // started, so the center button follows the view's current edit state.
                    EnabledButtonCenter = instance.IsEditXSection;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion OnResume

        #region OnCadControlEntityClicked

        /// <summary>
        /// CAD画面エンティティ選択の1タップ通知イベント
        /// </summary>
        /// <param name="entList">エンティティコレクション</param>
        /// <param name="me">マウスクリックイベントパラメタクラス</param>
        protected override void OnCadControlEntityClicked(List<CadEntity> entList, MouseEventArgs me)
        {
            try
            {
                base.OnCadControlEntityClicked(entList, me);

                RoadPlanXSectionInputMapView instance = Instance as RoadPlanXSectionInputMapView;
                // Only a RoadPlanXSectionInputMapView handles taps. It updates its selection from
                // the tapped entities, and Invalidate redraws the screen with the new selection.
                if (instance != null)
                {
                    // 配置所の階段網点化の表示/非表示
                    instance.OnSetEntitySelected(entList, me);

                    // 抽出内容の更新
                    Invalidate();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion OnCadControlEntityClicked

        #region OnOptionsItemSelected

        /// <summary>
        /// オプションメニュー通知
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);

                RoadPlanXSectionInputMapView.OptionMenuItem menuItem = default(RoadPlanXSectionInputMapView.OptionMenuItem);
                // The choice is acted on only when GetMenuItem yields an OptionMenuItem. Offset is
                // the only value handled, so any other value does nothing here.
                if (SelectItemData.GetMenuItem<RoadPlanXSectionInputMapView.OptionMenuItem>(sender, ref menuItem))
                {
                    switch (menuItem)
                    {
                        case RoadPlanXSectionInputMapView.OptionMenuItem.Offset:      // 水平オフセット(2次座標移動)
                            // Called with this fragment and EventArgs.Empty; the handler reads
                            // neither argument.
                            ItemMenuClick_Offset(this, EventArgs.Empty);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion OnOptionsItemSelected

        #region OnCadControlEntitySelected

        /// <summary>
        /// CAD画面エンティティ選択時
        /// </summary>
        /// <param name="entList">エンティティコレクション</param>
        /// <param name="me">マウスクリックイベントパラメタクラス</param>
        protected override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {
            try
            {
                base.OnCadControlEntitySelected(entList, me);

                RoadPlanXSectionInputMapView instance = Instance as RoadPlanXSectionInputMapView;
                if (instance != null)
                {
                    // The view gets OnCadControl_PopupView as a callback and decides whether to
                    // invoke it, so the popup opens only when the view calls back. Invalidate then
                    // redraws the selection.
                    instance.OnCadControlEntitySelected(entList, me, OnCadControl_PopupView);
                    Invalidate();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Callback passed to the view on entity selection. It opens a popup anchored at PopView
        /// with the items of the view's PopupMenu; when PopView is null, no menu is shown.
        /// </summary>
        private void OnCadControl_PopupView(object sender, EventArgs e)
        {
            if (PopView != null)
            {
                CustomPopupMenu popupMenu = new CustomPopupMenu(Activity, PopView);
                popupMenu.Show(SetPopupMenuClick(Instance.PopupMenu));
            }
        }

        #region OnPopupMenu_ItemClick

        /// <summary>
        /// ポップアップメニューアイテム選択時
        /// </summary>
        /// <param name="sender">イベント送信元オブジェクト</param>
        /// <param name="e">イベント発生オブジェクト</param>
        protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
            try
            {
                base.OnPopupMenu_ItemClick(sender, e);

                RoadPlanXSectionInputMapView.PopupMenuItem menuItem = default(RoadPlanXSectionInputMapView.PopupMenuItem);
                // Edit, Delete and Insert are dispatched; any other PopupMenuItem is ignored.
                if (SelectItemData.GetMenuItem<RoadPlanXSectionInputMapView.PopupMenuItem>(sender, ref menuItem))
                {
                    switch (menuItem)
                    {
                        case RoadPlanXSectionInputMapView.PopupMenuItem.Edit:               // 編集
                            ItemMenuClick_Edit(this, EventArgs.Empty);
                            break;

                        case RoadPlanXSectionInputMapView.PopupMenuItem.Delete:             // 削除
                            ItemMenuClick_Delete(this, EventArgs.Empty);
                            break;

                        case RoadPlanXSectionInputMapView.PopupMenuItem.Insert:             // 挿入
                            ItemMenuClick_Insert(this, EventArgs.Empty);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion OnPopupMenu_ItemClick

        #endregion OnCadControlEntitySelected

        #region ボタンイベント

        #region OnButtonCenterClick

        /// <summary>
        /// 中ボタンクリック
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        protected override void OnButtonCenterClick(object sender, EventArgs e)
        {
            try
            {
                // Base handling runs first, then the work starts behind a progress dialog.
                base.OnButtonCenterClick(sender, e);

                // プログレスバーを表示して実行
                Progress = new CustomProgressDialog(Activity);
                Progress.Message = AppResources.CommonMessage_ProgressCreating;
                // The dialog is kept in Progress so that DoWork can dismiss it on each path it
                // takes once the instance is found.
                Progress.Show(DoWork);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// プログレスバーを表示して処理を実行
        /// </summary>
        private void DoWork()
        {
            try
            {
                // 横断レイアウトの追加
                RoadPlanXSectionInputMapView instance = Instance as RoadPlanXSectionInputMapView;
                if (instance != null)
                {
                    // On success the dialog closes and the screen returns to
                    // RoadPlanXsectionTabFragment. On failure the dialog closes and the user stays
                    // on this screen.
                    if (instance.DoWork())
                    {
                        Progress.Dismiss();
                        BackToFragmentEx(typeof(RoadPlanXsectionTabFragment));
                    }
                    else
                    {
                        Progress.Dismiss();
                    }
                }
            }
            catch (Exception ex)
            {
                // The dialog is closed first so it does not stay on screen. The error is then
                // shown as a warning with its message, not as an unexpected error.
                Progress.Dismiss();
                MesBox.ShowWarning(ex.Message);
            }
        }

        #endregion OnButtonCenterClick

        #region OnButtonOKClick

        /// <summary>
        /// 右ボタンクリック
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);

                RoadPlanXSectionInputMapView instance = Instance as RoadPlanXSectionInputMapView;
                // The view's cross-section replaces the global one because
                // RoadPlanXSectionInputPrmFragment builds its view from
                // GlobalData.SelectData.XSection.
                if (instance != null)
                {
                    // 一時保管した横断WKTを切り替え
                    GlobalData.SelectData.XSection = instance.XSection;

                    // 横断レイアウトのパラメタ入力画面へ
                    ParcelableData extra = new ParcelableData();
                    // This add path sends ID -1 and Index -1. EditInsert sends the view's Index
                    // instead, with ID 0 for edit or -1 for insert.
                    extra.ID = -1;
                    extra.Index = -1;
                    StartFragmentEx(typeof(RoadPlanXSectionInputPrmFragment), extra);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion OnButtonOKClick

        #endregion ボタンイベント

        #region ItemMenuClick

        /// <summary>
        /// ポップアップ「削除」クリックイベント
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private async void ItemMenuClick_Delete(object sender, EventArgs e)
        {
            // As async void, this returns to the popup handler at the first await. The try/catch
            // here is the only place where errors from the awaited Delete are handled.
            try
            {
                RoadPlanXSectionInputMapView instance = Instance as RoadPlanXSectionInputMapView;
                if (instance != null)
                {
                    // Only a true result refreshes the center button from IsEditXSection and
                    // redraws; false leaves the screen as it was.
                    if (await instance.Delete())
                    {
                        EnabledButtonCenter = instance.IsEditXSection;

                        // 描画クリア
                        Invalidate();
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ポップアップ「編集」クリックイベント
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void ItemMenuClick_Edit(object sender, EventArgs e)
        {
            try
            {
                EditInsert(true);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 編集と挿入
        /// </summary>
        private void EditInsert(bool isEdit)
        {
            RoadPlanXSectionInputMapView instance = Instance as RoadPlanXSectionInputMapView;
            if (instance != null)
            {
                ParcelableData extra = new ParcelableData();
                // Edit and insert differ only in ID. For example, with the view at Index 3, edit
                // sends ID 0 and Index 3, while insert sends ID -1 and Index 3.
                if (isEdit)
                {
                    extra.ID = 0;
                    extra.Index = instance.Index;
                }
                else
                {
                    extra.ID = -1;
                    extra.Index = instance.Index;
                }

                // 一時保管した横断WKTを切り替え
                GlobalData.SelectData.XSection = instance.XSection;

                // 横断レイアウトのパラメタ入力画面へ
                StartFragmentEx(typeof(RoadPlanXSectionInputPrmFragment), extra);
            }
        }

        /// <summary>
        /// ポップアップ「挿入」クリックイベント
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void ItemMenuClick_Insert(object sender, EventArgs e)
        {
            try
            {
                EditInsert(false);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ポップアップ「水平オフセット(2次座標移動)」クリックイベント
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void ItemMenuClick_Offset(object sender, EventArgs e)
        {
            try
            {
                RoadPlanXSectionInputMapView instance = Instance as RoadPlanXSectionInputMapView;
                // No parcel data is passed. The offset screen reads the cross-section from
                // GlobalData.SelectData.XSection, which is written just before.
                if (instance != null)
                {
                    // 一時保管した横断WKTを切り替え
                    GlobalData.SelectData.XSection = instance.XSection;

                    // 横断データ水平オフセット(2次座標移動)画面へ
                    StartFragmentEx(typeof(RoadPlanXSectionInputOffsetFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion ItemMenuClick

        #endregion メソッド
    }
}
