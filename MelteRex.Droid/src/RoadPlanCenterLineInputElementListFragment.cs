/*
 * List screen for the center line input elements, whose edit and entry screens depend on the
 * horizontal alignment's input method (IP coordinate, IP angle, bearing, element). A tap stores
 * the row in SelectData, and the long-press popup dispatches detail, edit, delete or insert for
 * it. IP methods work on ViewIPList rows told apart by PI_ID, while bearing and element methods
 * work on ViewGmElemList rows told apart by list position. The OK button, captioned Add, opens a
 * BP entry screen while no element point exists and the matching IP, bearing or element screen
 * otherwise. After a child screen returns or a delete succeeds, DoWork reloads the alignment under
 * a progress dialog and rebuilds the list, and ConstantData.AngleRound is forced to 1 for the life
 * of the fragment.
 */
using System;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace MelteRex.Droid
{
    /// <summary>
    /// 中心線入力要素一覧画面の制御処理
    /// </summary>
    public class RoadPlanCenterLineInputElementListFragment : BaseRoadPlanListFragment
    {
        #region プロパティ
        /// <summary>
        /// 度単位の丸め
        /// </summary>
        double AngleRound { get; set; }
        #endregion

        #region 内部メソッド

        /// <summary>
        /// Viewのインスタンス作成
        /// </summary>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // RoadPlanData is created on first use; if it already exists only its road name is
            // refreshed from the parameter's Horizontal, so the existing object, and the list view
            // returned below, are kept.
            if (GlobalData.JobLogic.RoadPlanData == null)
            {
                GlobalData.JobLogic.RoadPlanData = new RoadPlanData(GlobalData.DataCenter);
            }
            else
            {
                GlobalData.JobLogic.RoadPlanData.SetRoadName(dataCenter.Horizontal.Name);
            }
            return GlobalData.JobLogic.RoadPlanData.RoadPlanCenterLineInputElementListView;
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

                // 追加ボタン表示
                this.VisibleButtonOK = true;
                this.ButtonOKCaption = AppResources.CommonCaption_Add;

                //度単位の丸め処理
                if (AngleRound == 0)
                {
                    // The save happens only while the property still holds its default 0, so a
                    // later OnStart, for example after coming back from an edit screen, does not
                    // overwrite the saved value with the 1 set just below; OnDestroy writes the
                    // saved value back.
                    AngleRound = ConstantData.AngleRound;
                    // The value 1 stays in ConstantData until this fragment's OnDestroy, so it
                    // also applies to screens opened from this list while the fragment exists.
                    ConstantData.AngleRound = 1d;
                }
            }
            catch (System.Exception ex)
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
                // Only the selection is stored; the popup commands read SelectData later, and the
                // detail command returns at once while it is null.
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
                var item = RoadPlanCenterLineInputElementListView.OptionMenuItem.Map;
                // Map is only the starting value for the ref argument; the overview opens only
                // when GetMenuItem succeeds and yields Map.
                if (SelectItemData.GetMenuItem(sender, ref item) && item == RoadPlanCenterLineInputElementListView.OptionMenuItem.Map)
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
                // Detail is only the default for the ref argument; a failed lookup opens nothing,
                // and the four handled commands each act on the stored SelectData.
                var item = RoadPlanCenterLineInputElementListView.PopupMenuItem.Detail;
                if (SelectItemData.GetMenuItem(sender, ref item))
                {
                    switch (item)
                    {
                        case RoadPlanCenterLineInputElementListView.PopupMenuItem.Detail:
                            this.ItemMenuClick_Detail(this, EventArgs.Empty);
                            break;
                        case RoadPlanCenterLineInputElementListView.PopupMenuItem.Edit:
                            this.ItemMenuClick_Edit(this, EventArgs.Empty);
                            break;
                        case RoadPlanCenterLineInputElementListView.PopupMenuItem.Delete:
                            this.ItemMenuClick_Delete(this, EventArgs.Empty);
                            break;
                        case RoadPlanCenterLineInputElementListView.PopupMenuItem.Insert:
                            this.ItemMenuClick_Insert(this, EventArgs.Empty);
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
        /// このフラグメントが他のフォームから戻ってきた時に呼ばれる。
        /// </summary>
        public override void OnActivityResult(ResultData data)
        {
            try
            {
                // The result data is ignored: any return from a child screen, and a successful
                // delete that calls this with null, leads to the same reload; Progress is kept in
                // a property so DoWork can dismiss it.
                Progress = new CustomProgressDialog(this.Activity)
                {
                    Message = AppResources.CommonMessage_ProgressCreating
                };
                // DoWork is handed to the dialog as the work to run while the creating message is
                // shown.
                Progress.Show(this.DoWork);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        /// <summary>
        /// Reloads the current alignment, lets RoadSelectView.DoWork process it together with
        /// dataCenter.Horizontal, then re-initialises the list view and rebuilds the controls from
        /// Instance; the progress dialog is dismissed both after success and in the exception path.
        /// </summary>
        private void DoWork()
        {
            try
            {
                var dataCenter = GlobalData.DataCenter;
                var select = new RoadSelectView(GlobalData.JobLogic, dataCenter);
                var view = Instance as RoadPlanCenterLineInputElementListView;
                // The alignment is read from the database by the current horizontal's ID rather
                // than taken from the objects already in memory.
                var alignment = DbAlignment.SearchDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
                // If Instance is not the list view, processing and rebuilding are skipped but the
                // dialog is still dismissed below.
                if (select != null && view != null)
                {
                    select.DoWork(alignment, dataCenter.Horizontal);
                    view.OnInitialzeView();
                    this.ReinitializeControls(Instance);
                }
                Progress.Dismiss();
            }
            catch (Exception ex)
            {
                Progress.Dismiss();
                MesBox.ShowUnexpected(ex);
            }
        }
        /// <summary>
        /// Androidのフラグメントのライフサイクル
        /// </summary>
        public override void OnDestroy()
        {
            //度単位の丸め処理
            ConstantData.AngleRound = AngleRound; 
            base.OnDestroy();
        }

        /// <summary>
        /// 「追加」を選択
        /// </summary>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                // After the base handling, the screen depends on the input method and on
                // IsExsitElementPnt: without an element point the BP coordinate, BP angle or BP
                // element screen opens, with one the IP coordinate, IP angle, bearing or element
                // screen; no parcel is passed, and other methods open nothing.
                base.OnButtonOKClick(sender, e);
                // 入力方式によって画面を切替
                bool isExistElementPnt = (Instance as RoadPlanCenterLineInputElementListView).IsExsitElementPnt;
                switch (GlobalData.DataCenter.Horizontal.Method)
                {
                    case HorizontalMethod.IP_COORDINATE:
                        if (isExistElementPnt)
                        {
                            this.StartFragmentEx(typeof(RoadCenterLineInputIPCoordFragment));
                        }
                        else
                        {
                            this.StartFragmentEx(typeof(RoadCenterLineInputBPCoordFragment));
                        }
                        break;
                    case HorizontalMethod.IP_ANGLE:
                        if (isExistElementPnt)
                        {
                            this.StartFragmentEx(typeof(RoadCenterLineInputIPAngleFragment));
                        }
                        else
                        {
                            this.StartFragmentEx(typeof(RoadCenterLineInputBPAngleFragment));
                        }
                        break;
                    case HorizontalMethod.BEARING:
                        if (isExistElementPnt)
                        {
                            this.StartFragmentEx(typeof(RoadCenterLineInputBearingFragment));
                        }
                        else
                        {
                            // For the first point the bearing method shares the BP element screen
                            // with the element method.
                            this.StartFragmentEx(typeof(RoadCenterLineInputBPElemFragment));
                        }
                        break;
                    case HorizontalMethod.ELEMENT:
                        if (isExistElementPnt)
                        {
                            this.StartFragmentEx(typeof(RoadCenterLineInputElemFragment));
                        }
                        else
                        {
                            this.StartFragmentEx(typeof(RoadCenterLineInputBPElemFragment));
                        }
                        break;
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
                var selectIndex = GetSelectedIndex(SelectData, Instance.ViewList);
                // ID is set to 1 here together with the row's position, whereas the Gm element
                // list passes Index alone.
                var par = new ParcelableData { ID = 1, Index = selectIndex };
                this.StartFragmentEx(typeof(InputElementDetailFragment), par);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 「編集画面」を選択
        /// </summary>
        private void ItemMenuClick_Edit(object sender, EventArgs e)
        {
            try
            {
                // 入力方式によって画面を切替
                var method = GlobalData.DataCenter.Horizontal.Method;
                // IP coordinate and IP angle rows are edited by PI_ID, bearing and element rows by
                // their list position; the method is passed on so each handler can pick the
                // matching screen, and other methods open nothing.
                switch (method)
                {
                    case HorizontalMethod.IP_COORDINATE:
                    case HorizontalMethod.IP_ANGLE:
                        this.ItemMenuClick_EditIP(method);
                        break;
                    case HorizontalMethod.BEARING:
                    case HorizontalMethod.ELEMENT:
                        this.ItemMenuClick_EditElem(method);
                        break;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 「編集画面」を選択（IP用）
        /// </summary>
        /// <param name="method">入力方式種類</param>
        private void ItemMenuClick_EditIP(HorizontalMethod method)
        {
            // Only ViewIPList rows are handled; any other selection, including null, does nothing.
            var ip = SelectData as ViewIPList;
            if (ip != null)
            {
                // Index is -1 and PI_ID picks the screen: 0 opens the BP screen, any other ID the
                // IP screen; for example a row with PI_ID 0 under IP angle opens
                // RoadCenterLineInputBPAngleFragment.
                var par = new ParcelableData { ID = ip.Item.PI_ID, Index = -1 };

                switch (method)
                {
                    case HorizontalMethod.IP_COORDINATE:
                        if (par.ID == 0)
                        {
                            this.StartFragmentEx(typeof(RoadCenterLineInputBPCoordFragment), par);
                        }
                        else
                        {
                            this.StartFragmentEx(typeof(RoadCenterLineInputIPCoordFragment), par);
                        }
                        break;
                    case HorizontalMethod.IP_ANGLE:
                        if (par.ID == 0)
                        {
                            this.StartFragmentEx(typeof(RoadCenterLineInputBPAngleFragment), par);
                        }
                        else
                        {
                            this.StartFragmentEx(typeof(RoadCenterLineInputIPAngleFragment), par);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 「編集画面」を選択（要素用）
        /// </summary>
        /// <param name="method">入力方式種類</param>
        private void ItemMenuClick_EditElem(HorizontalMethod method)
        {
            var gmEl = SelectData as ViewGmElemList;
            if (gmEl!= null)
            {
                var par = new ParcelableData { ID = gmEl.Item.GmElem.GmElementID , Index = -1 };
                // Here the position, not the ID, picks the screen: the row at index 0 opens the BP
                // element screen under both methods, any later row the bearing or element screen,
                // each given the row's GmElementID with Index -1; non-ViewGmElemList selections do
                // nothing.
                var selectIndex = GetSelectedIndex(SelectData, Instance.ViewList);

                switch (method)
                {
                    case HorizontalMethod.BEARING:
                        if (selectIndex == 0)
                        {
                            this.StartFragmentEx(typeof(RoadCenterLineInputBPElemFragment), par);
                        }
                        else
                        {
                            this.StartFragmentEx(typeof(RoadCenterLineInputBearingFragment), par);
                        }
                        break;
                    case HorizontalMethod.ELEMENT:
                        if (selectIndex == 0)
                        {
                            this.StartFragmentEx(typeof(RoadCenterLineInputBPElemFragment), par);
                        }
                        else
                        {
                            this.StartFragmentEx(typeof(RoadCenterLineInputElemFragment), par);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 「削除」を選択
        /// </summary>
        private void ItemMenuClick_Delete(object sender, EventArgs e)
        {
            try
            {
                // 入力方式によって画面を切替
                var method = GlobalData.DataCenter.Horizontal.Method;
                // Deletion uses the same grouping of input methods as editing; other methods do
                // nothing.
                switch (method)
                {
                    case HorizontalMethod.IP_COORDINATE:
                    case HorizontalMethod.IP_ANGLE:
                        this.ItemMenuClick_DeleteIP();
                        break;
                    case HorizontalMethod.BEARING:
                    case HorizontalMethod.ELEMENT:
                        this.ItemMenuClick_DeleteElem();
                        break;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 「削除」を選択（IP用）
        /// </summary>
        private async void ItemMenuClick_DeleteIP()
        {
            var view = Instance as RoadPlanCenterLineInputElementListView;
            var ip = this.SelectData as ViewIPList;
            if (ip != null)
            {
                // Deletion is left to the view with the row's item; only an awaited true result
                // reloads the list through OnActivityResult(null).
                if (await view.DeleteIPData(ip.Item))
                {
                    OnActivityResult(null);
                }
            }
        }

        /// <summary>
        /// 「削除」を選択（要素用）
        /// </summary>
        private async void ItemMenuClick_DeleteElem()
        {
            var view = Instance as RoadPlanCenterLineInputElementListView;
            var gmEl = this.SelectData as ViewGmElemList;
            if (gmEl != null)
            {
                // The element point and its position in Instance.ViewList go to DeleteElemData; a
                // true result triggers the same reload as a return from a child screen.
                var selectIndex = GetSelectedIndex(gmEl, Instance.ViewList);
                if (await view.DeleteElemData(gmEl.Item.ElemPnt, selectIndex))
                {
                    OnActivityResult(null);
                }
            }
        }
        /// <summary>
        /// 「挿入」を選択
        /// </summary>
        private void ItemMenuClick_Insert(object sender, EventArgs e)
        {
            try
            {
                // 入力方式によって画面を切替
                var method = GlobalData.DataCenter.Horizontal.Method;
                // Insertion uses the same grouping of input methods as editing and deleting.
                switch (method)
                {
                    case HorizontalMethod.IP_COORDINATE:
                    case HorizontalMethod.IP_ANGLE:
                        this.ItemMenuClick_InsertIP(method);
                        break;
                    case HorizontalMethod.BEARING:
                    case HorizontalMethod.ELEMENT:
                        this.ItemMenuClick_InsertElem(method);
                        break;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 「挿入」を選択（IP用）
        /// </summary>
        /// <param name="method">入力方式種類</param>
        private void ItemMenuClick_InsertIP(HorizontalMethod method)
        {
            var view = Instance as RoadPlanCenterLineInputElementListView;
            var ip = this.SelectData as ViewIPList;
            if (ip != null)
            {
                var selectIndex = GetSelectedIndex(this.SelectData, Instance.ViewList);
                // Both the selected row's position and its PI_ID are passed; a row with PI_ID 0 is
                // refused with the view's warning instead of opening the IP coordinate or IP angle
                // screen.
                var par = new ParcelableData { Index = selectIndex, ID = ip.Item.PI_ID };
                switch (method)
                {
                    case HorizontalMethod.IP_COORDINATE:
                        if (par.ID == 0)
                        {
                            view.ShowWarningMessage();
                        }
                        else
                        {
                            this.StartFragmentEx(typeof(RoadCenterLineInputIPCoordFragment), par);
                        }
                        break;
                    case HorizontalMethod.IP_ANGLE:
                        if (par.ID == 0)
                        {
                            view.ShowWarningMessage();
                        }
                        else
                        {
                            this.StartFragmentEx(typeof(RoadCenterLineInputIPAngleFragment), par);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 「挿入」を選択（要素用）
        /// </summary>
        /// <param name="method">入力方式種類</param>
        private void ItemMenuClick_InsertElem(HorizontalMethod method)
        {
            var view = Instance as RoadPlanCenterLineInputElementListView;
            var gmEl = this.SelectData as ViewGmElemList;
            if (gmEl != null)
            {
                // For the element-based methods the row at index 0 is refused with the view's
                // warning; any other row opens the bearing or element screen with its index and
                // GmElementID.
                var selectIndex = GetSelectedIndex(this.SelectData, Instance.ViewList);
                var par = new ParcelableData { Index = selectIndex, ID = gmEl.Item.GmElem.GmElementID };
                switch (method)
                {
                    case HorizontalMethod.BEARING:
                        if (selectIndex == 0)
                        {
                            view.ShowWarningMessage();
                        }
                        else
                        {
                            this.StartFragmentEx(typeof(RoadCenterLineInputBearingFragment), par);
                        }
                        break;
                    case HorizontalMethod.ELEMENT:
                        if (selectIndex == 0)
                        {
                            view.ShowWarningMessage();
                        }
                        else
                        {
                            this.StartFragmentEx(typeof(RoadCenterLineInputElemFragment), par);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 「見通し図」を選択
        /// </summary>
        private void ItemMenuClick_MapAll(object sender, EventArgs e)
        {
            try
            {
                // The overview map opens without a selection or parcel.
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
