/*
 * Base fragment for reference-position screens. It builds the view through the subclass's
 * OnCreateInstance and turns a list item's menu tap into one of five actions. When an item's menu
 * opens, the tapped item, its TextMain, its list index and the view's 3D flag are stored in
 * properties. The chosen action later reads these to fill a ParcelableData and start the next
 * fragment. A menu with a single entry runs that entry at once, without showing a popup. Every
 * action first refreshes the view data through OnGetViewData and checks that a job is open,
 * offering job management if none is.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// 参照位置登録のベースになるクラスです。
    /// </summary>
    public abstract class BaseReferencePositionFragment : BaseDependOnOSFragment
    {
        #region *** 変数 ***
        /// <summary>
        /// RTK用のViewタイプです
        /// </summary>
        protected readonly int _RTKBaseID = 100;

        #endregion

        #region *** プロパティ ***
        /// <summary>
        /// 点名のメンバー
        /// </summary>
        private string TargetPointName { get; set; } = string.Empty;

        /// <summary>
        /// ビューオブジェクトのバックアップ
        /// </summary>
        protected BaseViewObject ViewObjectBackup { get; set; }

        /// <summary>
        /// 選択された項目のインデックス
        /// </summary>
        private int ViewIndex { get; set; } = -1;

        /// <summary>
        /// 3次元表示のチェック状態
        /// </summary>
        private bool Is3DChecked { get; set; }

        /// <summary> ビュー </summary>
        protected BaseReferencePositionView Instance { get; set; }
        #endregion

        #region *** ライフサイクル関数 ***

        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected BaseReferencePositionFragment()
        {
        }

        /// <summary>
        /// オブジェクトのインスタンスを生成して返します。
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <returns>生成したview</returns>
        protected abstract BaseReferencePositionView OnCreateInstance(DataCenter dataCenter);

        /// <summary>
        /// Create_View
        /// </summary>
        /// <param name="inflater">インフレータ</param>
        /// <param name="container">コンテナ</param>
        /// <param name="savedInstanceState">保存インスタンス情報</param>
        /// <returns>View</returns>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // ret stays null if OnCreateInstance returns null or throws. The exception is shown
            // through MesBox rather than rethrown, so the fragment then has no view.
            View ret = null;
            try
            {
                // The view object is created only once per fragment instance. A later OnCreateView
                // call keeps the existing Instance and only initializes it again.
                if (this.Instance == null)
                {
                    // viewの作成
                    this.Instance = this.OnCreateInstance(GlobalData.DataCenter);
                    // Runs right after Instance is set, so overrides can write received values
                    // into the new view, as DataEditXSecRoadXSecManagerEditFragment does with the
                    // ID it receives.
                    this.OnGetParcelableData();
                }

                // viewの処理
                if (Instance != null)
                {
                    // Runs on every OnCreateView call, not only the first.
                    Instance.OnInitialzeView();

                    // Viewの初期化
                    ret = this.InitializeControls(inflater, container, this.Instance);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }

            // 戻り値
            return ret;
        }

        /// <summary>
        /// パーセブルから取得された値を取得し、使用します
        /// </summary>
        protected virtual void OnGetParcelableData()
        {
        }
        #endregion

        #region *** 結果コード ***
        /// <summary>
        /// Writes the returned result into the view's list through the base SetData, then has the
        /// view re-read its data and redraws the controls, in that order. Any exception, including
        /// one from a null Instance, is shown instead of thrown.
        /// </summary>
        public override void OnActivityResult(ResultData data)
        {
            try
            {
                base.SetData(data, this.Instance.ViewList);
                this.Instance.OnGetViewData();
                this.ReinitializeControls(this.Instance);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion

        #region *** アイテムメニューのイベント ***

        /// <summary>
        /// ポップアップメニュー表示
        /// </summary>
        /// <param name="sender">イベント対象</param>
        /// <param name="e">イベント引数</param>
        protected override void OnListView_ItemMenuClick(object sender, EventArgs e)
        {
            try
            {
                var dataList = Instance;
                if (dataList != null)
                {
                    // 選択されたデータ(ReferencePositionMeasureViewだとViewSurveyCoordinateDataにキャストできる)を取得
                    var item = CustomFragmentAdapter.GetItem(this.ListView, sender);
                    // Stored even when item is null. CoordNew, CoordSelect and GNSS single
                    // positioning later cast this backup to their coordinate type and open nothing
                    // when the cast gives null.
                    this.ViewObjectBackup = item;

                    if (item != null)
                    {
                        // This name is sent as ParcelableData.String to the measurement screens,
                        // which use it as the target point name.
                        this.TargetPointName = item.TextMain;
                    }

                    // The list index is sent as ParcelableData.ID when measuring.
                    this.ViewIndex = CustomFragmentAdapter.GetItemIndex(this.ListView, sender);

                    bool is3D = false;
                    // The view builds the menu entries for this item and reports the 3D state
                    // through the ref argument. That state is later sent as ParcelableData.Bool
                    // for coordinate selection.
                    var popupList = dataList.GetPopupMenu(item, ref is3D);
                    this.Is3DChecked = is3D;
                    // With exactly one entry, the popup is skipped and that entry's Data, cast to
                    // PopupMenuItem, runs directly.
                    if (popupList.Count == 1)
                    {
                        this.SelectItemEvent((BaseReferencePositionView.PopupMenuItem)popupList[0].Data);
                        return;
                    }
                    var popup = new CustomPopupMenu(this.Activity, sender);
                    // With several entries the popup is shown, and the user's choice comes back
                    // through OnPopupMenu_ItemClick.
                    popup.Show(SetPopupMenuClick(popupList));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ポップアップメニューのイベント
        /// </summary>
        /// <param name="sender">イベント対象</param>
        /// <param name="e">イベント引数</param>
        protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
            try
            {
                base.OnPopupMenu_ItemClick(sender, e);

                // GetMenuItem fills item and returns false when the sender carries no entry of
                // this type; in that case no action runs.
                BaseReferencePositionView.PopupMenuItem item = default(BaseReferencePositionView.PopupMenuItem);
                // Item execute
                if (SelectItemData.GetMenuItem(sender, ref item))
                {
                    this.SelectItemEvent(item);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ポップアップメニューから項目を選択した時のイベント
        /// </summary>
        /// <param name="menuItem">メニュー項目</param>
        private void SelectItemEvent(BaseReferencePositionView.PopupMenuItem menuItem)
        {
            // Each listed action first calls OnGetViewData so the view's values are current. A
            // value not listed here does nothing.
            switch (menuItem)
            {
                case BaseReferencePositionView.PopupMenuItem.Measure:
                    this.Instance.OnGetViewData();
                    // Measure and MeasurePPM differ only in the stationSetup flag: false here,
                    // true below.
                    this.ItemMenuClick_Measure(this, EventArgs.Empty, false);
                    break;

                case BaseReferencePositionView.PopupMenuItem.MeasurePPM:
                    this.Instance.OnGetViewData();
                    this.ItemMenuClick_Measure(this, EventArgs.Empty, true);
                    break;

                case BaseReferencePositionView.PopupMenuItem.CoordNew:
                    this.Instance.OnGetViewData();
                    this.ItemMenuClick_CoordNew(this, EventArgs.Empty);
                    break;

                case BaseReferencePositionView.PopupMenuItem.CoordSelect:
                    this.Instance.OnGetViewData();
                    this.ItemMenuClick_CoordSelect(this, EventArgs.Empty);
                    break;

                case BaseReferencePositionView.PopupMenuItem.AlonePositioning:
                    this.Instance.OnGetViewData();
                    this.ItemMenuClick_GNSSAlonePositioning(this, EventArgs.Empty);
                    break;
            }
        }

        /// <summary>
        /// 「観測」
        /// </summary>
        /// <param name="sender">イベント対象</param>
        /// <param name="e">イベント引数</param>
        private async void ItemMenuClick_Measure(object sender, EventArgs e, bool stationSetup)
        {
            try
            {
                // Stops when no job is open; CheckJobSelect has already dealt with asking the
                // user.
                if (!await this.CheckJobSelect())
                {
                    return;
                }

                // Carries the point name and list index stored when the item menu was opened.
                ParcelableData sendData = new ParcelableData();
                sendData.String = this.TargetPointName;
                sendData.ID = this.ViewIndex;

                // Both ReferencePositionMeasureFragment and ReferencePositionMeasureGNSSFragment
                // are passed, and each reads String back as the target point name.
                await StartFragmentMeasureEx(typeof(ReferencePositionMeasureFragment), typeof(ReferencePositionMeasureGNSSFragment), stationSetup, sendData, true);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ジョブが選択されているかを確認し、選択されていない場合は選択を促すダイアログを表示
        /// </summary>
        /// <returns></returns>
        protected async Task<bool> CheckJobSelect()
        {
            // Returns true only when a job is open. Otherwise it asks the user and starts
            // JobManagerActivity if the answer is yes, but returns false either way, so the caller
            // stops.
            var jobCheck = new JobRoadCheck(GlobalData.DataCenter);
            //ジョブがないなら、入力を促したり
            if (!jobCheck.IsOpenJob)
            {
                if (await jobCheck.ShowQuestion_SelectJob())
                {
                    this.ActivityParents.StartActivityModule(typeof(JobManagerActivity));
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// 「座標入力」
        /// </summary>
        /// <param name="sender">イベント対象</param>
        /// <param name="e">イベント引数</param>
        private async void ItemMenuClick_CoordNew(object sender, EventArgs e)
        {
            try
            {
                if (!await this.CheckJobSelect())
                {
                    return;
                }

                // A backup that is not a ViewSurveyCoordinate makes ShowCoordInputFragment return
                // false, and nothing opens; the result is not checked.
                ShowCoordInputFragment(ViewObjectBackup as ViewSurveyCoordinate, this, typeof(CoordInputManualFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 選択した座標点ごとに座標入力画面に遷移します
        /// </summary>
        /// <param name="itemData">選択されたデータ</param>
        /// <param name="fragment">起動し、Finish時などに処理をコールしたいクラス</param>
        /// <param name="nextFragment">次に起動するフラグメントの型</param>
        /// <returns>true:実行, false:非実行</returns>
        private static bool ShowCoordInputFragment(ViewObject itemData, BaseDependOnOSFragment fragment, Type nextFragment)
        {
            var refCoordData = itemData as ViewSurveyCoordinate;
            if (refCoordData != null && fragment != null)
            {
                ParcelableData sendData = new ParcelableData();
                sendData.ID = refCoordData.ID;
                // Sends the point's ID and its Dimention value as an int.
                sendData.Int = (int)refCoordData.Dimention;

                fragment.StartFragmentEx(nextFragment, sendData);

                return true;
            }
            return false;
        }

        /// <summary>
        /// 「座標選択」
        /// </summary>
        /// <param name="sender">イベント対象</param>
        /// <param name="e">イベント引数</param>
        private async void ItemMenuClick_CoordSelect(object sender, EventArgs e)
        {
            try
            {
                if (!await this.CheckJobSelect())
                {
                    return;
                }

                // A backup of any other type, or none at all, ends the action quietly.
                var coordData = this.ViewObjectBackup as ViewSurveyCoordinate;
                if (coordData == null)
                {
                    return;
                }
                ShowCoordSelectFragment(coordData, this);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 選択した座標点のタイプで次のフラグメントを検索に使用できるかを判定し、起動します
        /// </summary>
        /// <param name="itemData">選択されたデータ</param>
        /// <param name="fragment">起動し、Finish時などに処理をコールしたいクラス</param>
        private bool ShowCoordSelectFragment(ViewObject itemData, BaseDependOnOSFragment fragment)
        {
            var refCoordData = itemData as ViewSurveyCoordinate;
            if (refCoordData != null && fragment != null)
            {
                ParcelableData sendData = new ParcelableData();
                sendData.ID = refCoordData.ID;
                // SearchPointType is both sent as Int and used below to pick the next fragment.
                // Bool carries the 3D state captured when the menu was built.
                sendData.Int = (int)refCoordData.SearchPointType;
                sendData.CoordID = refCoordData.Item.CoordID;
                sendData.Bool = this.Is3DChecked;

                StartFragment(refCoordData.SearchPointType, fragment, sendData);

                return true;
            }
            return false;
        }

        /// <summary>
        /// 点の選択
        /// </summary>
        /// <param name="type">探し方のタイプ</param>
        /// <param name="fragment">起動し、Finish時などに処理をコールしたいクラス</param>
        /// <param name="sendData">送信データ</param>
        private static void StartFragment(CoordSelectModule.Type type, BaseDependOnOSFragment fragment, ParcelableData sendData)
        {
            // NONE, NAME, NW, BL, XYH, AEN and any unlisted value open CoordSelectTabFragment.
            // INPUT and OFFSETED open nothing. INTERSECTION opens CoordSelectNoSearchListFragment.
            switch (type)
            {
                // 最初のフラグメントが一覧で、検索が可能
                case CoordSelectModule.Type.NONE:
                case CoordSelectModule.Type.NAME:
                case CoordSelectModule.Type.NW:
                case CoordSelectModule.Type.BL:
                case CoordSelectModule.Type.XYH:
                case CoordSelectModule.Type.AEN:
                default:
                    fragment.StartFragmentEx(typeof(CoordSelectTabFragment), sendData);
                    break;

                case CoordSelectModule.Type.INPUT:
                case CoordSelectModule.Type.OFFSETED:
                    break;

                case CoordSelectModule.Type.INTERSECTION:
                    fragment.StartFragmentEx(typeof(CoordSelectNoSearchListFragment), sendData);
                    break;
            }
        }

        /// <summary>
        /// 「GNSS単独測位」
        /// </summary>
        /// <param name="sender">イベント対象</param>
        /// <param name="e">イベント引数</param>
        private async void ItemMenuClick_GNSSAlonePositioning(object sender, EventArgs e)
        {
            try
            {
                if (!await this.CheckJobSelect())
                {
                    return;
                }

                // Only a ViewGNSSCoordinate backup opens the screen; any other value makes the
                // helper return false, and nothing happens.
                ShowAlonePositioningFragment(ViewObjectBackup as ViewGNSSCoordinate, this, typeof(GNSSInputAlonePositioningFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 選択した座標点ごとにGNSS単独測位画面に遷移します
        /// </summary>
        /// <param name="itemData">選択されたデータ</param>
        /// <param name="fragment">起動し、Finish時などに処理をコールしたいクラス</param>
        /// <param name="nextFragment">次に起動するフラグメントの型</param>
        /// <returns>true:実行, false:非実行</returns>
        private static bool ShowAlonePositioningFragment(ViewObject itemData, BaseDependOnOSFragment fragment, Type nextFragment)
        {
            ViewGNSSCoordinate refPosData = itemData as ViewGNSSCoordinate;
            if (refPosData != null && fragment != null)
            {
                ParcelableData sendData = new ParcelableData();
                // Only the point's ID is sent to the next fragment.
                sendData.ID = refPosData.ID;

                fragment.StartFragmentEx(nextFragment, sendData);

                return true;
            }
            return false;
        }
        #endregion
    }
}
