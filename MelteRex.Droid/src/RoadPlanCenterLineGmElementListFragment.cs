/*
 * List screen of the center line plane alignment (Gm) elements. A tap only records the tapped row
 * in SelectData. The long-press popup then opens either the detail screen or the element map
 * screen for that row, passing the row's position in the view list as the parcel Index. The
 * options menu's Map item opens the overview map, which needs no selection. On resume the view
 * re-initialises its data and the controls are rebuilt before the base resume runs, and every
 * handler reports exceptions through MesBox rather than letting them escape.
 */
using System;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// 中心線平面線形要素一覧画面の制御処理
    /// </summary>
    public class RoadPlanCenterLineGmElementListFragment : BaseRoadPlanListFragment
    {
        #region 内部メソッド

        /// <summary>
        /// Viewのインスタンス作成
        /// </summary>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.JobLogic.RoadPlanData.RoadPlanCenterLineGmElementListView;
        }

        /// <summary>
        /// このフラグメントが次のメニューへ進むアクティビティから戻ってきた時に呼ばれる
        /// </summary>
        public override void OnResume()
        {
            try
            {
                // Null when the instance is not this list view type; then the refresh is skipped
                // and only base.OnResume runs.
                var view = Instance as RoadPlanCenterLineGmElementListView;
                if (view != null)
                {
                    view.OnInitialzeView();
                    // Controls are rebuilt from the freshly initialised view so the list matches
                    // the view's current data after coming back from a child screen.
                    ReinitializeControls(view);
                }
                base.OnResume();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// リストビューのクリック
        /// </summary>
        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // Only the selection is stored; the detail and map commands below read SelectData
                // later and return without action while it is still null.
                SelectData = CustomFragmentAdapter.GetItem(sender, e);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// メニューアイテムをクリック
        /// </summary>
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);

                //マップ表示
                var item = RoadPlanCenterLineGmElementListView.OptionMenuItem.Map;
                if (SelectItemData.GetMenuItem(sender, ref item) && item == RoadPlanCenterLineGmElementListView.OptionMenuItem.Map)
                {
                    this.ItemMenuClick_MapAll(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 長押しで表示したメニューアイテムをクリック
        /// </summary>
        protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
            try
            {
                base.OnPopupMenu_ItemClick(sender, e);
                // Detail is only the default for the ref argument; when GetMenuItem fails nothing
                // opens, and resolved values other than Detail and MapItem fall through the
                // switch.
                var item = RoadPlanCenterLineGmElementListView.PopupMenuItem.Detail;
                if (SelectItemData.GetMenuItem(sender, ref item))
                {
                    switch (item)
                    {
                        case RoadPlanCenterLineGmElementListView.PopupMenuItem.Detail:
                            this.ItemMenuClick_Detail(this, EventArgs.Empty);
                            break;
                        case RoadPlanCenterLineGmElementListView.PopupMenuItem.MapItem:
                            this.ItemMenuClick_GmElemMap(this, EventArgs.Empty);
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
                if (SelectData == null || Instance == null) return;
                // The target fragment receives the selected row's position within
                // Instance.ViewList as Index, not an ID.
                var selectIndex = GetSelectedIndex(SelectData, Instance.ViewList);
                var par = new ParcelableData { Index = selectIndex };
                StartFragmentEx(typeof(RoadPlanCenterLineGmElementDetailFragment), par);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 「要素現示画面」を選択
        /// </summary>
        private void ItemMenuClick_GmElemMap(object sender, EventArgs e)
        {
            try
            {
                if (SelectData == null || Instance == null) return;
                var selectIndex = GetSelectedIndex(SelectData, Instance.ViewList);
                var par = new ParcelableData { Index = selectIndex };
                StartFragmentEx(typeof(RoadPlanCenterLineGmElementMapFragment), par);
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
                // No selection is needed here, so the overview map opens with no parcel data.
                StartFragmentEx(typeof(CenterLineMapAllFlagment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }
}
