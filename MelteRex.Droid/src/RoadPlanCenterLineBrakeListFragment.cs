/*
 * Runs the list screen of road centre line break points. The list view is not newly built: it is
 * the one held in GlobalData.JobLogic.RoadPlanData, so the list shows that shared object's state.
 * A row tap only stores the row in SelectData. The popup menu's detail, edit and delete actions
 * then work on that stored row, and the options menu opens the overall map. The OK button,
 * captioned Add, opens the break input screen with no extra. Each event and menu handler catches
 * exceptions and shows them with MesBox.ShowUnexpected.
 */
using System;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// ブレイクポイント一覧画面
    /// </summary>
    public class RoadPlanCenterLineBrakeListFragment : BaseRoadPlanListFragment
    {
        #region メソッド

        #region OnCreateView

        /// <summary>
        /// インスタンスを作成
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <returns>作成したインスタンス</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // インスタンスはRoadPlanDataのものを使用
            return GlobalData.JobLogic.RoadPlanData.RoadPlanCenterLineBrakeListView;
        }

        #endregion OnCreateView

        #region OnStart

        /// <summary>
        /// 開始処理
        /// </summary>
        public override void OnStart()
        {
            // If base start-up throws, control jumps to the catch before the button lines run, so
            // the OK button is left as the base class set it.
            try
            {
                base.OnStart();

                // ボタンの表示
                VisibleButtonOK = true;
                // The Add caption pairs with OnButtonOKClick, which opens the input screen without
                // any ParcelableData. The edit path, by contrast, passes the break ID with Index
                // -1.
                ButtonOKCaption = AppResources.CommonCaption_Add;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion OnStart

        #region オーバーライド

        #region OnListView_ItemClick

        /// <summary>
        /// リストビューのアイテムをクリック
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // A plain row tap only records the selection; actions are taken from the menus.
                SelectData = CustomFragmentAdapter.GetItem(sender, e);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion OnListView_ItemClick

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

                // The default value is only a placeholder. GetMenuItem overwrites it through ref,
                // and the switch runs only when GetMenuItem returns true.
                RoadPlanCenterLineBrakeListView.OptionMenuItem menuItem = default(RoadPlanCenterLineBrakeListView.OptionMenuItem);
                if (SelectItemData.GetMenuItem<RoadPlanCenterLineBrakeListView.OptionMenuItem>(sender, ref menuItem))
                {
                    switch (menuItem)
                    {
                        // Map is the only option item handled here. Any other OptionMenuItem value
                        // passes through the switch with no action beyond the base handler.
                        case RoadPlanCenterLineBrakeListView.OptionMenuItem.Map:    // 一覧表示
                            // The helpers never read sender or e, so this and EventArgs.Empty are
                            // passed only to fit the event-handler signature.
                            ItemMenuClick_MapAll(this, EventArgs.Empty);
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

        #region OnPopupMenu_ItemClick

        /// <summary>
        /// ポップアップメニュー通知
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
            try
            {
                base.OnPopupMenu_ItemClick(sender, e);

                RoadPlanCenterLineBrakeListView.PopupMenuItem menuItem = default(RoadPlanCenterLineBrakeListView.PopupMenuItem);
                // As with the options menu, a sender that does not map to a PopupMenuItem leaves
                // the switch unreached.
                if (SelectItemData.GetMenuItem<RoadPlanCenterLineBrakeListView.PopupMenuItem>(sender, ref menuItem))
                {
                    switch (menuItem)
                    {
                        // Detail, Edit and Delete all act on the row stored by the last row tap.
                        // If no row has been tapped, each of them returns without doing anything.
                        case RoadPlanCenterLineBrakeListView.PopupMenuItem.Detail:      // 詳細
                            ItemMenuClick_Detail(this, EventArgs.Empty);
                            break;

                        case RoadPlanCenterLineBrakeListView.PopupMenuItem.Edit:        // 編集
                            ItemMenuClick_Edit(this, EventArgs.Empty);
                            break;

                        case RoadPlanCenterLineBrakeListView.PopupMenuItem.Delete:      // 削除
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

        #endregion OnPopupMenu_ItemClick

        #endregion オーバーライド

        #region ボタンイベント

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
                // The base OK handling runs first, then this screen navigates.
                base.OnButtonOKClick(sender, e);

                // 道路中心線入力のブレイクポイント追加・編集画面へ
                StartFragmentEx(typeof(RoadCenterLineInputBrakeFragment));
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
        /// ポップアップ「詳細」クリックイベント
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void ItemMenuClick_Detail(object sender, EventArgs e)
        {
            // Navigation happens inside the try, so an exception from GetSelectedIndex or
            // StartFragmentEx is shown rather than propagated.
            try
            {
                // The detail screen needs both a selected row and a view list to work out its
                // position.
                if (SelectData != null && Instance != null)
                {
                    // The detail screen receives the row's position in the view list, not its ID.
                    int index = GetSelectedIndex(SelectData, Instance.ViewList);

                    ParcelableData extra = new ParcelableData();
                    // Only Index is set; ID keeps whatever default ParcelableData gives it.
                    extra.Index = index;

                    // ブレイクポイント詳細画面へ
                    StartFragmentEx(typeof(RoadPlanCenterLineBrakeDetailFragment), extra);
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
                // For edit, only the break ID is passed; Index -1 makes the input screen look the
                // break up by ID.
                ViewBrakeList instance = SelectData as ViewBrakeList;

                // If SelectData is null or is some type other than ViewBrakeList, the method
                // returns silently with no navigation.
                if (instance != null)
                {
                    ParcelableData extra = new ParcelableData();
                    // The ID comes from the row's underlying Item, not from its position in the
                    // list.
                    extra.ID = instance.Item.BrakeID;
                    extra.Index = -1;

                    // ブレイクポイント入力画面へ
                    StartFragmentEx(typeof(RoadCenterLineInputBrakeFragment), extra);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ポップアップ「削除」クリックイベント
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private async void ItemMenuClick_Delete(object sender, EventArgs e)
        {
            // The try wraps the await, so an exception raised by DeleteData after the await is
            // still caught here, even in this async void method.
            try
            {
                // Delete needs two things: the concrete list view, so it can call OnInitialzeView,
                // and the row as ViewBrakeList, so it can pass vb.Item.
                RoadPlanCenterLineBrakeListView instance = Instance as RoadPlanCenterLineBrakeListView;
                ViewBrakeList vb = SelectData as ViewBrakeList;

                // If either cast fails, nothing is deleted and no message is shown.
                if (instance != null && vb != null)
                {
                    // After a successful delete, the view's data is rebuilt and the controls
                    // rebound so the list drops the removed break.
                    if (await BrakeTool.DeleteData(GlobalData.DataCenter, vb.Item))
                    {
                        instance.OnInitialzeView();
                        // Instance is the same object as instance here. The controls are rebound
                        // only after its data has been rebuilt on the line above; doing it in the
                        // other order would rebind the old list.
                        ReinitializeControls(Instance);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ポップアップ「一覧表示」クリックイベント
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void ItemMenuClick_MapAll(object sender, EventArgs e)
        {
            // No extra is passed, so the map screen gets nothing about the currently selected
            // break.
            try
            {
                // 見通し構成点全図画面へ
                StartFragmentEx(typeof(CenterLineMapAllFlagment));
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
