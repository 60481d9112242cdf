/*
 * Point-deletion screen for coordinate data, shown as two tabs: a list and a map. In both tabs the
 * user marks points and deletes them with the OK button. CoordDeleteTabFragment registers the two
 * tabs. Each tab fragment builds its own view over GlobalData.DataCenter, toggles marks on a tap
 * or a map click, and runs the deletion in DoWork under a progress dialog before refreshing on the
 * UI thread. The list tab can also open CoordDeleteDetailFragment for one row, passing its
 * position and a fresh GlobalData.DataEditCoordDetailLogic. The map tab keeps the viewport in
 * GlobalData.ZoomRange, so that after a click or a deletion the next repaint returns to the same
 * view.
 */
using System;
using System.Collections.Generic;

using Android.OS;
using Android.Runtime;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Cad;

namespace MelteRex.Droid
{
    /// <summary>
    /// 点削除（座標管理）を表す Fragment クラスを表します。
    /// </summary>
    public class CoordDeleteTabFragment : BaseTabFragment
    {
        /// <summary>
        /// OS からのライフサイクルを通知します。
        /// </summary>
        /// <param name="savedInstanceState">以前に保存された Activity の状態を格納している Bundle オブジェクト。OnCreate(Bundle) によって初期化されます。</param>
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                // The base setup runs first. The tabs are then added in display order, so index 0
                // is the list and CurrentTab = 0 opens on it.
                base.OnCreate(savedInstanceState);

                // Tab に表示する Fragment を追加する
                var tabContainer1 = new TabContent(typeof(CoordDeleteListFragment), AppResources.CommonItem_List);
                var tabContainer2 = new TabContent(typeof(CoordDeleteMapFragment), AppResources.CommonItem_Map);

                TabContentList.Add(tabContainer1);
                TabContentList.Add(tabContainer2);
                CurrentTab = 0;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }

    /// <summary>
    /// 点削除（座標管理）の一覧画面を表す Fragment クラスを表します。
    /// </summary>
    public class CoordDeleteListFragment : BaseReferencePositionFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // The view is built from GlobalData.DataCenter, not from the dataCenter argument.
            return new CoordDeleteListView(GlobalData.DataCenter);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                // The OK button is shown and relabelled as Delete; pressing it starts the deletion
                // through OnButtonOKClick.
                this.VisibleButtonOK = true;
                this.ButtonOKCaption = AppResources.CommonMenuItem_Delete;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();

                // Rebuilding the list on every resume makes it reflect data changed while this tab
                // was hidden, for example by a deletion made on the map tab.
                CoordDeleteListView view = Instance as CoordDeleteListView;
                if (view != null)
                {
                    view.ReinitializeListView();
                    this.ReinitializeControls(this.Instance);
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        protected override void OnListView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try
            {
                CoordDeleteListView view = Instance as CoordDeleteListView;
                ViewObject viewObj = CustomFragmentAdapter.GetItem(sender, e) as ViewObject;
                // Tapping a row only toggles its mark; nothing is deleted until OK is pressed. The
                // tap is ignored unless both the item and the view are present.
                if (viewObj != null && view != null)
                {
                    view.ChangeCheckedState(viewObj);
                    this.ReinitializeControls(this.Instance);
                    this.UpdateDisplay();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                // DoWork runs as the progress dialog's callback and closes the dialog itself when
                // it ends.
                Progress = new CustomProgressDialog(this.Activity);
                Progress.Message = AppResources.CommonMessage_ProgressDeleting;
                Progress.Show(DoWork);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 削除処理を行います。
        /// </summary>
        private async void DoWork()
        {
            // view is declared outside the try so that the UI-thread lambda below can still use it
            // after the awaited Delete.
            CoordDeleteListView view = null;
            try
            {
                view = Instance as CoordDeleteListView;
                bool ret = false;
                // With no view, ret stays false and only the dialog is closed.
                if (view != null)
                {
                    ret = await view.Delete();
                }

                // The list is refreshed only when Delete reports success and the fragment is still
                // attached to an activity. The refresh is posted to the UI thread because it
                // touches views.
                if (ret && this.Activity != null)
                {
                    // UIスレッドでUIの更新を行う
                    this.Activity.RunOnUiThread(() =>
                    {
                        view.ReinitializeListView();
                        this.ReinitializeControls(this.Instance);
                        this.UpdateDisplay();
                    });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
            finally
            {
                // The dialog is closed and released on every path (success, failure or exception),
                // so a later OK press creates a fresh one.
                Progress.Dismiss();
                Progress = null;
            }
        }

        /// <summary>
        /// リストビューのアイテムのクリック時の動的メニューの処理を行います。
        /// </summary>
        /// <param name="sender">このメソッドを呼び出したオブジェクト</param>
        /// <param name="e">イベント発生時の状態を格納しているクラス</param>
        protected override void OnListView_ItemMenuClick(object sender, EventArgs e)
        {
            try
            {
                // The row whose menu was opened is remembered in Data for the Detail action, which
                // runs only after the popup returns a choice.
                this.Data = CustomFragmentAdapter.GetItem(this.ListView, sender) as ViewObject;
                CustomPopupMenu popupMenu = new CustomPopupMenu(this.Activity, sender);
                popupMenu.Show(this.SetPopupMenuClick(this.Instance.PopupMenu));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Row chosen through the item menu; ItemMenuClick_Detail matches it against the view's
        /// list to find its position.
        /// </summary>
        private ViewObject Data { get; set; }

        /// <summary>
        /// ポップアップメニュー項目のクリック時の処理を行います。
        /// </summary>
        /// <param name="sender">このメソッドを呼び出したオブジェクト</param>
        /// <param name="e">イベント発生時の状態を格納しているクラス</param>
        protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
            try
            {
                base.OnPopupMenu_ItemClick(sender, e);

                // mi starts at 0 and is filled by GetMenuItem. Only the Detail entry is acted on
                // here; the base handler above has already seen the selection.
                BaseDeleteCoordView.PopupMenuItem mi = 0;
                if (SelectItemData.GetMenuItem<BaseDeleteCoordView.PopupMenuItem>(sender, ref mi))
                {
                    switch (mi)
                    {
                        case BaseDeleteCoordView.PopupMenuItem.Detail:
                            this.ItemMenuClick_Detail(this, EventArgs.Empty);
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
        /// 詳細ボタンのクリック時の処理を行います。
        /// </summary>
        /// <param name="sender">このメソッドを呼び出したオブジェクト</param>
        /// <param name="e">イベント発生時の状態を格納しているクラス</param>
        private void ItemMenuClick_Detail(object sender, EventArgs e)
        {
            try
            {
                CoordDeleteListView view = Instance as CoordDeleteListView;
                if (view != null)
                {
                    //-----------------------------
                    // データ削除詳細画面のインスタンスを作成してセットを行う
                    //-----------------------------
                    GlobalData.DataEditCoordDetailLogic = new DataEditCoordDetailLogic(GlobalData.DataCenter);
                    // A new detail logic is created on each call and loaded with the data center's
                    // deletion list, replacing any previous instance; CoordDeleteDetailFragment
                    // builds its view from this global.
                    GlobalData.DataEditCoordDetailLogic.SetList(GlobalData.DataCenter.CoordinateDeletelList);

                    var data = new ParcelableData();
                    // The position is found by comparing each row's SelectItemData.Data with the
                    // remembered row's using ==. If none matches, FindIndex gives -1, and that is
                    // what the detail screen receives as its selected index.
                    data.Index = view.ViewList.FindIndex(input => input.SelectItemData.Data == this.Data.SelectItemData.Data);

                    this.StartFragmentEx(typeof(CoordDeleteDetailFragment), data);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

    /// <summary>
    /// 点削除（座標管理）の Map 画面を表す Fragment クラスを表します。
    /// </summary>
    public class CoordDeleteMapFragment : BaseSelectMapFragment
    {
        /// <summary>
        /// DoZoom 判定フラグ
        /// </summary>
        private bool isDoZoom = false;

        /// <summary>
        /// ズーム状態を記憶するかを判定します。
        /// </summary>
        protected override bool SaveZoomRange
        {
            get
            {
                // The base class is given false here; this tab restores its own view through
                // GlobalData.ZoomRange and isDoZoom instead.
                return false;
            }
        }

        /// <summary>
        /// Map インスタンスを作成します。
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <returns>作成されたインスタンス</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // As in the list tab, the view is built from GlobalData.DataCenter, not from the
            // argument.
            return new CoordDeleteMapView(GlobalData.DataCenter);
        }

        /// <summary>
        /// 開始時の処理を行います。
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();

                // The OK button is shown and labelled Delete, matching the list tab.
                this.VisibleButtonOK = true;
                this.ButtonOKCaption = AppResources.CommonMenuItem_Delete;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// 再開時の処理を行います。
        /// </summary>
        public override void OnResume()
        {
            try
            {
                base.OnResume();

                // Resuming rebuilds the map data and arms isDoZoom, so the next paint zooms back
                // to GlobalData.ZoomRange exactly once.
                CoordDeleteMapView view = Instance as CoordDeleteMapView;
                if (view != null)
                {
                    view.ReinitializeListView();
                    this.ReinitializeControls(this.Instance);

                    // 再開時に DoZoom フラグを ON にする
                    isDoZoom = true;
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// コントロール描画時に発生します。
        /// </summary>
        /// <param name="sender">このメソッドを呼び出したオブジェクト</param>
        /// <param name="e">イベント発生時の状態を格納しているクラス</param>
        protected override void OnCadControlPaint(object sender, EventArgs e)
        {
            // The base drawing is posted to the UI thread. The zoom logic below runs on the
            // calling thread and posts its own UI work.
            if (this.Activity != null)
            {
                this.Activity.RunOnUiThread(() => { base.OnCadControlPaint(sender, e); });
            }

            CoordDeleteMapView view = Instance as CoordDeleteMapView;
            // cad is left null when view is null, so the check on the next line covers both.
            CadControl cad = view == null ? null : GetCadControl(this.CadControlImageView, view.CadControlType);
            if (view == null || cad == null)
            {
                return;
            }
            // isDoZoom limits the automatic zoom to the first paint after a resume; without it,
            // every later repaint would snap the map back to the saved range.
            if (!isDoZoom)
            {
                return;
            }

            // 自動ズーム
            // UIスレッドでUIの更新を行う
            if (GlobalData.ZoomRange != null && this.Activity != null)
            {
                // The first two entries of ZoomRange, as returned by GetCurrentViewport, become
                // the two arguments of ZoomWindow. When ZoomRange is null no zoom happens, but the
                // flag is still cleared below.
                this.Activity.RunOnUiThread(() => { cad.ZoomWindow(GlobalData.ZoomRange[0], GlobalData.ZoomRange[1]); });
            }

            // 自動ズーム後のパースイベントではズームしない
            isDoZoom = false;
        }

        /// <summary>
        /// Cad 上のエンティティのクリック時に発生します。
        /// </summary>
        /// <param name="entList">クリックしたエンティティのリストを格納しているカスタムクラス</param>
        /// <param name="me">マウスイベントの情報</param>
        protected override void OnCadControlEntityClicked(List<CadEntity> entList, MouseEventArgs me)
        {
            try
            {
                // The click goes to the base selection handler first. The current viewport is then
                // saved to GlobalData.ZoomRange before the selection changes, so the next resume
                // brings the map back to where the user was looking.
                base.OnCadControlEntitySelected(entList, me);
                CoordDeleteMapView view = Instance as CoordDeleteMapView;
                if (view != null)
                {
                    // 場外に行かない用に表示幅取得
                    CadControl cad = GetCadControl(this.CadControlImageView, view.CadControlType);
                    GlobalData.ZoomRange = cad.GetCurrentViewport();

                    view.SetEntitySelected(entList, me);

                    this.ReinitializeControls(this.Instance);
                    this.UpdateDisplay();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// OK ボタンのクリック時に発生します。
        /// </summary>
        /// <param name="sender">このメソッドを呼び出したオブジェクト</param>
        /// <param name="e">イベント発生時の状態を格納しているクラス</param>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                // DoWork runs as the dialog's callback and closes the dialog in its finally block.
                Progress = new CustomProgressDialog(this.Activity);
                Progress.Message = AppResources.CommonMessage_ProgressDeleting;
                Progress.Show(DoWork);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 削除処理を行います。
        /// </summary>
        private async void DoWork()
        {
            try
            {
                // With no view, ret stays false and only the dialog is closed.
                CoordDeleteMapView view = Instance as CoordDeleteMapView;
                bool ret = false;
                if (view != null)
                {
                    ret = await view.Delete();
                }

                if (ret && this.Activity != null)
                {
                    // UIスレッドでUIの更新を行う
                    this.Activity.RunOnUiThread(() =>
                    {
                        // 場外に行かない用に表示幅取得
                        CadControl cad = GetCadControl(this.CadControlImageView, view.CadControlType);
                        // After a successful deletion the viewport is saved first and OnResume is
                        // then called directly. OnResume rebuilds the map data and arms isDoZoom,
                        // so the repaint that follows restores this same view.
                        GlobalData.ZoomRange = cad.GetCurrentViewport();
                        this.OnResume();

                        this.ReinitializeControls(this.Instance);
                        this.UpdateDisplay();
                    });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
            finally
            {
                // The dialog is closed and released on every path, so each OK press starts with a
                // new one.
                Progress.Dismiss();
                Progress = null;
            }
        }
    }
}
