/*
 * Abstract base for a list screen where tapping an entry picks a surveyed coordinate, stores it
 * through SetSurveyCoordinateToGlobalData and closes the screen, handing the incoming parcel back
 * to the caller. At creation it reads the launching extra to learn which point type to search and
 * which coordinate ID to use, and after a child screen returns it rebuilds the list. The per-item
 * menu first records the tapped row in SelectData, so the later popup choice (New or Detail) knows
 * which entry to act on. Derived classes supply the view and may redirect where the detail choice
 * leads.
 */
using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Cad;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// 座標系選択（リスト）画面 BaseFragment処理クラス。
    /// </summary>
    public abstract class BaseCoordSelectListFragment : BaseReferencePositionFragment
    {
        #region プロパティ

        /// <summary>
        /// 選択状態のリスト項目
        /// </summary>
        protected ViewObject SelectData { get; set; }

        /// <summary>
        /// 3D座標選択チェックステータス
        /// </summary>
        protected bool Is3DChecked { get; set; }

        #endregion

        #region オーバーライドメソッド

        /// <summary>
        /// 前画面からのパラメータを取得する
        /// </summary>
        protected override void OnGetParcelableData()
        {
            try
            {
                //前画面からの値を一旦取得
                base.OnGetParcelableData();
                //入力情報の取得
                ParcelableData = null;
                // ParcelableData is cleared after the base call, so afterwards it holds only what
                // GetSearchPointType reloads from the launching extra; when Instance is not a
                // BaseCoordSelectListView it stays null.
                BaseCoordSelectListView view = Instance as BaseCoordSelectListView;
                if (view != null)
                {
                    // This must run before the CoordID assignment below, because
                    // GetSearchPointType is what repopulates ParcelableData; in the reverse order
                    // CoordID would always be -1.
                    view.SearchPointType = this.GetSearchPointType();
                    // With no extra, CoordID is -1 and the search type falls back to AllPoint.
                    view.CoordID = (ParcelableData != null) ? ParcelableData.CoordID : -1;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Reloads ParcelableData from the launching extra as a side effect and casts its Int
        /// straight to the enum, so anything reading ParcelableData afterwards sees the extra
        /// rather than an earlier value. A launch with Int = (int)Type.ControlPoint yields
        /// ControlPoint; a launch with no extra yields AllPoint.
        /// </summary>
        private CoordSelectModule.Type GetSearchPointType()
        {
            this.ParcelableData = GetParcelableExtraEx();
            if (this.ParcelableData != null)
            {
                return (CoordSelectModule.Type)this.ParcelableData.Int;
            }
            return CoordSelectModule.Type.AllPoint;
        }

        /// <summary>
        /// 画面の活性化時動作定義
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();

                // Restores the list scroll to the entry the view remembers in Index; a negative
                // Index means there is none, and the list keeps its default position.
                BaseCoordSelectListView view = Instance as BaseCoordSelectListView;
                //フォーカスセット」
                if (view != null && view.Index >= 0)
                {
                    this.ListView.SetSelection(view.Index);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 画面の非活性前状態処理から画面表示前状態まで遷移時動作定義。     
        /// </summary>
        public override void OnDestroy()
        {
            try
            {
                base.OnDestroy();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ListViewの項目クリック時動作定義
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント情報</param>
        protected override async void OnListView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // GetSurveyCoordinate yields null when the row is not a CoordinateAllList entry;
                // in that case nothing is stored and the screen stays open.
                ViewObject item = CustomFragmentAdapter.GetItem(sender, e) as ViewObject;
                SurveyCoordinate coord = GetSurveyCoordinate(item);
                // When a 3D coordinate is required and the picked point has no Z, the user must
                // agree to calculate with Z = 0.000 m; declining returns without storing or
                // closing.
                if (Is3DChecked && !coord.IsExist3D())
                {
                    if (!await MesBox.ShowQuestionAsync("座標のZ値が未入力です。" + Environment.NewLine + " 0.000mで計算します。よろしいですか？ "))
                    {
                        return;
                    }
                }

                if (coord != null)
                {
                    // The chosen coordinate goes to shared global data before the screen finishes,
                    // so the caller reads it from there; the same ParcelableData that arrived is
                    // passed back.
                    SetSurveyCoordinateToGlobalData(coord);
                    FinishEx(this.ParcelableData);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ListViewで右クリックされた場合にポップアップメニューを表示
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント情報</param>
        protected override void OnListView_ItemMenuClick(object sender, EventArgs e)
        {
            try
            {
                BaseReferencePositionView view = Instance;
                if (view != null)
                {
                    // The tapped row is remembered here because the popup's own click handler only
                    // receives the menu item; ItemMenuClick_Detail later depends on SelectData.
                    this.SelectData = CustomFragmentAdapter.GetItem(this.ListView, sender) as ViewObject;
                    var popupMenu = new CustomPopupMenu(this.Activity, sender);
                    popupMenu.Show(SetPopupMenuClick(view.PopupMenu));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ポップアップメニュー クリック時動作定義。
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント情報</param>
        protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
            try
            {
                base.OnPopupMenu_ItemClick(sender, e);

                // Detail is only the initial value; GetMenuItem overwrites it through ref when it
                // recognises the clicked item, and when it returns false no branch runs.
                BaseCoordSelectListView.PopupMenuItem def = BaseCoordSelectListView.PopupMenuItem.Detail;
                if (SelectItemData.GetMenuItem<BaseCoordSelectListView.PopupMenuItem>(sender, ref def))
                {
                    switch (def)
                    {
                        case BaseCoordSelectListView.PopupMenuItem.New:
                            ItemMenuClick_New(this, EventArgs.Empty);
                            break;

                        case BaseCoordSelectListView.PopupMenuItem.Detail:
                            ItemMenuClick_Detail(this, EventArgs.Empty);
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
        /// 復帰時動作定義
        /// </summary>
        /// <param name="data">子画面オブジェクト</param>
        public override void OnActivityResult(BaseDependOnOSFragment.ResultData data)
        {
            try
            {
                // The view is taken before the base handler runs; the rebuild receives
                // ParcelableData.Index when a parcel exists and no index otherwise.
                BaseCoordSelectListView view = Instance as BaseCoordSelectListView;
                base.OnActivityResult(data);

                //一覧の再取得！
                if (ParcelableData != null)
                {
                    view.ReinitializeListView(ParcelableData.Index);
                }
                else
                {
                    view.ReinitializeListView();
                }

                ReinitializeControls(Instance);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// オプションメニュー クリック時動作定義。
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント情報</param>
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);

                BaseCoordSelectListView view = Instance as BaseCoordSelectListView;

                BaseCoordSelectListView.OptionMenuItem def = BaseCoordSelectListView.OptionMenuItem.Settings;
                // A fresh parcel is built for each click; only the Settings and ControlJob
                // branches fill its Int before passing it on.
                ParcelableData data = new ParcelableData();
                if (SelectItemData.GetMenuItem<BaseCoordSelectListView.OptionMenuItem>(sender, ref def))
                {
                    switch (def)
                    {
                        //追加
                        case BaseCoordSelectListView.OptionMenuItem.StationSetup:
                            // StationSetup starts a separate activity through the parent instead
                            // of pushing a fragment.
                            this.ActivityParents.StartActivity(typeof(StationSetupActivity));
                            break;

                        //検索
                        case BaseCoordSelectListView.OptionMenuItem.Settings:
                            {
                                // Forwards the current search point type so the next screen works
                                // on the same kind of points.
                                data.Int = (int)view.SearchPointType;
                                StartFragmentEx(typeof(CoordSelectSortListTabFragment), data);
                            }
                            break;

                        //上書き
                        case BaseCoordSelectListView.OptionMenuItem.New:
                            StartFragmentEx(typeof(CoordInputManualFragment));
                            break;

                        //コントロールジョブ
                        case BaseCoordSelectListView.OptionMenuItem.ControlJob:
                            // The reference job's point list opens in Control_List mode.
                            data.Int = (int)CoordDeleteSearchedListFragment.DeleteType.Control_List;
                            StartFragmentEx(typeof(CoordSelectControlJobListFragment), data);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion

        #region イベントハンドラ

        /// <summary>
        /// 座標編集情報取得。
        /// </summary>
        /// <param name="data">リスト表示用情報</param>
        /// <returns>取得情報の座標データ</returns>
        protected SurveyCoordinate GetSurveyCoordinate(ViewObject data)
        {
            // Returns null for a null row or for a row whose payload is not a CoordinateAllList;
            // otherwise converts that entry's CoordBase through CoordinateControl.
            if (data != null)
            {
                BaseCoordSelectListView.CoordinateAllList selectData = data.SelectItemData.Data as BaseCoordSelectListView.CoordinateAllList;
                if (selectData != null)
                {
                    return CoordinateControl.ConvertToSurveyCoordinate(selectData.CoordBase);
                }
            }
            return null;
        }

        /// <summary>
        /// 新規登録押下時の処理
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント情報</param>
        protected void ItemMenuClick_New(object sender, EventArgs e)
        {
            try
            {
                StartFragmentEx(typeof(CoordInputManualFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 詳細押下時の処理
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント情報</param>
        protected void ItemMenuClick_Detail(object sender, EventArgs e)
        {
            try
            {
                if (this.SelectData != null && Instance != null)
                {
                    // The index of the remembered row within the full ViewList is sent along, and
                    // the same list is loaded into the detail logic, so the next screen starts at
                    // that row inside the whole list.
                    int index = GetSelectedIndex(this.SelectData, Instance.ViewList);
                    ParcelableData data = new ParcelableData();
                    data.Index = index;
                    // Each Detail choice replaces any earlier global detail logic with a new one.
                    GlobalData.DataEditCoordDetailLogic = new DataEditCoordDetailLogic(GlobalData.DataCenter);
                    GlobalData.DataEditCoordDetailLogic.SetList(Instance.ViewList);
                    //座標の種類
                    data.Int = (int)this.GetSearchPointType();
                    StartCoordEditDetailFragment(data);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 座標詳細編集フラグメントを起動します。
        /// 各派生クラスによっては、座標詳細編集フラグメント以外のフラグメントを起動する場合があります。
        /// </summary>
        /// <param name="data">座標詳細編集フラグメントへデータを引き継ぐための情報</param>
        protected virtual void StartCoordEditDetailFragment(ParcelableData data)
        {
            // Default target; the parcel carries the row Index and the search type in Int.
            StartFragmentEx(typeof(CoordEditDetailFragment), data);
        }
        #endregion
    }
}
