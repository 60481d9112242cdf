/*
 * Lists the +distance markers held by the shared RoadPlanData and offers a long-press menu that
 * opens either the detail screen for the chosen row or the overview map. The OK button is made
 * visible on start, but its click handler does nothing. Detail needs a selected row and a view,
 * while the map opens without either. Each handler catches its exceptions and shows them through
 * MesBox.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// +距離標設置一覧画面の制御処理
    /// </summary>
    public class RoadPlanCenterLinePlusListFragment : BaseRoadPlanListFragment
    {
        #region 内部メソッド

        /// <summary>
        /// Viewのインスタンス作成
        /// </summary>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // This call is outside any try, so if RoadPlanData has not been created, the null
            // throws here.
            return GlobalData.JobLogic.RoadPlanData.RoadPlanCenterLinePlusListView;
        }

        /// <summary>
        /// フラグメントが開始される時に呼ばれる
        /// </summary>
        public override void OnStart()
        {
            try
            {
                // 親処理
                base.OnStart();

                // 登録ボタン表示
                this.VisibleButtonOK = true;
            }
            catch (System.Exception ex)
            {
                // Errors from the base start end here, so the button may not be shown.
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 「登録」押下イベント
        /// </summary>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            //【水準DBで登録しないため、処理しない】
        }

        /// <summary>
        /// 長押しで表示したメニューアイテムをクリック
        /// </summary>
        protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
            try
            {
                base.OnPopupMenu_ItemClick(sender, e);
                // Detail is only the starting value; the switch runs only when GetMenuItem finds a
                // popup item.
                var item = RoadPlanCenterLinePlusListView.PopupMenuItem.Detail;
                if (SelectItemData.GetMenuItem(sender, ref item))
                {
                    switch (item)
                    {
                        case RoadPlanCenterLinePlusListView.PopupMenuItem.Detail:
                            this.ItemMenuClick_Detail(this, EventArgs.Empty);
                            break;
                        // Map from the popup opens the same overview map as from the other list
                        // screens, whichever row was long-pressed.
                        case RoadPlanCenterLinePlusListView.PopupMenuItem.Map:
                            this.ItemMenuClick_MapAll(this, EventArgs.Empty);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 「詳細画面」を選択
        /// </summary>
        private void ItemMenuClick_Detail(object sender, EventArgs e)
        {
            try
            {
                // Returning silently means a popup Detail with no prior row selection does
                // nothing.
                if (SelectData == null || Instance == null) return;
                var selectIndex = GetSelectedIndex(SelectData, Instance.ViewList);
                // Only the row position is passed; the plus-detail screen reads the same shared
                // list view.
                var par = new ParcelableData { Index = selectIndex };
                // No ID is set, unlike the input-element detail, so the detail screen has only the
                // position to go on.
                this.StartFragmentEx(typeof(RoadPlanCenterLinePlusDetailFragment), par);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 「見通し図」を選択
        /// </summary>
        private void ItemMenuClick_MapAll(object sender, EventArgs e)
        {
            try
            {
                // No ParcelableData is passed, so the map does not depend on SelectData.
                this.StartFragmentEx(typeof(CenterLineMapAllFlagment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }
}
