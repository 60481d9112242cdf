/*
 * Runs the input screen for editing form-control measurements on a cross-section map, and checks
 * the entered data before moving on to the detail, stakeout measurement or record screens. State
 * is shared through GlobalData.DataEditLogic: the view's worker type, cross-section type and setup
 * data are copied into its FormCtrlData, and the view's XSection is copied into its XSection after
 * resume and after a deletion. The OK button, the Detail popup item and a tap on a control item
 * all run the same CheckInputData check before they navigate. The options menu's Prev and Next
 * items step through cross-sections and redraw the map.
 */
using Android.OS;
using Android.Widget;
using Android.App;
using Android.Content;

using Android.Views;
using ObveDex.Mobile.App;

using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Cad;

namespace MelteRex.Droid
{
    public class DataEditFormCtrlInputFragment : BaseXSectionMapFragment
    {
        #region インスタンスの取得

        /// <summary>
        /// インスタンスを取得します。
        /// </summary>
        private DataEditFormCtrlInputView GetInstance()
        {
            // Returns null when Instance is missing or is another view type; callers that check
            // for null then stop without doing anything.
            return Instance as DataEditFormCtrlInputView;
        }

        /// <summary>
        /// Row whose item menu was last opened; it is set in OnListView_ItemMenuClick before the
        /// popup appears.
        /// </summary>
        private ViewDetail SelectData { get; set; }
        #endregion

        #region 下部ボタンのイベント

        /// <summary>
        /// Opens the detail screen only when CheckInputData returns true; because this is async
        /// void, exceptions thrown after the await are caught and shown here rather than reaching
        /// the caller.
        /// </summary>
        protected override async void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                if (await CheckInputData())
                {
                    this.StartFragmentEx(typeof(DataEditFormCtrlDetailFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Returns false when the view is missing, when no control item is selected or when the
        /// view's check fails; the shared FormCtrlData is updated before either check, so a failed
        /// check still leaves the view's values in it.
        /// </summary>
        private async Task<bool> CheckInputData()
        {
            var view = GetInstance();
            if (view != null)
            {
                var logic = GlobalData.DataEditLogic;
                logic.FormCtrlData.WorkerType = view.ViewWorkerType.Item;
                logic.FormCtrlData.XSectionType = view.XSectionType;
                // SetupData receives the data with both types already set, and its return value
                // replaces the shared FormCtrlData object.
                logic.FormCtrlData = view.SetupData(logic.FormCtrlData);
                FormCtrlSetup.AsyncData result;
                // With no control item selected there is no point list to check, so the check
                // fails and no screen is opened.
                if (view.ViewCtlItems.Item == null)
                {
                    return false;
                }

                result = await view.CheckInputData(
                    logic.FormCtrlData,
                    view.ViewCtlItems.Item.ComposedPointList);

                // Only the Result flag of the asynchronous check decides the outcome; nothing else
                // in the returned data is used here.
                if (result.Result)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the same check as OK but opens the SurveyFormCtrlStakeoutMeasureTSFragment screen
        /// instead of the detail screen.
        /// </summary>
        protected override async void OnButtonLeftClick(object sender, EventArgs e)
        {
            try
            {
                if (await CheckInputData())
                {
                    await StartFragmentMeaasureEx(
                        typeof(SurveyFormCtrlStakeoutMeasureTSFragment),
                        typeof(SurveyFormCtrlStakeoutMeasureTSFragment),
                        false,
                        true);
                }
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }


        protected override void OnListView_ItemMenuClick(object sender, EventArgs e)
        {
            try
            {
                // Looks up the tapped row from the list through the sender; the cast gives null
                // when the item is not a ViewDetail.
                this.SelectData = CustomFragmentAdapter.GetItem(ListView, sender) as ViewDetail;

                var popup = new CustomPopupMenu(this.Activity, sender);
                // Menu entries come from the view's PopupMenu and pass through SetPopupMenuClick
                // before the popup shows them.
                popup.Show(this.SetPopupMenuClick(Instance.PopupMenu));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
            try
            {
                // Base handling runs first; after it, only Detail, Edit and Delete are acted on,
                // and any other item is ignored.
                base.OnPopupMenu_ItemClick(sender, e);

                var itemMenu = DataEditFormCtrlInputView.PopupMenuItem.Detail;
                // GetMenuItem writes the chosen item through out, and the switch runs only when it
                // returns true.
                if (sender.GetMenuItem(out itemMenu))
                {
                    switch (itemMenu)
                    {
                        case DataEditFormCtrlInputView.PopupMenuItem.Detail:
                            ItemMenuClick_Detail(this, EventArgs.Empty);
                            break;

                        case DataEditFormCtrlInputView.PopupMenuItem.Edit:
                            ItemMenuClick_Edit(this, EventArgs.Empty);
                            break;

                        case DataEditFormCtrlInputView.PopupMenuItem.Delete:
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

        /// <summary>
        /// 「詳細」
        /// </summary>
        private void ItemMenuClick_Detail(object sender, EventArgs e)
        {
            try
            {
                // Detail reuses the OK path, so it checks the input first and opens the detail
                // screen only on success; OnButtonOKClick catches its own errors after its await.
                OnButtonOKClick(sender, e);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 「削除」
        /// </summary>
        private async void ItemMenuClick_Delete(object sender, EventArgs e)
        {
            try
            {
                var data = GlobalData.DataEditLogic;
                var instance = GetInstance();
                if (instance != null)
                {
                    // When the deletion reports false, nothing is reloaded and the screen stays as
                    // it was.
                    var rtn = await instance.DeleteMsrPoint();
                    if (rtn)
                    {
                        // Reloads the item at the current index, then copies the view's XSection
                        // to the shared logic so it holds the state after deletion, and finally
                        // rebuilds the controls.
                        instance.GetItemData(instance.Index);
                        data.XSection = instance.XSection;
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
        /// 「修正入力」
        /// </summary>
        private void ItemMenuClick_Edit(object sender, EventArgs e)
        {
            try
            {
                var view = GetInstance();

                var logic = GlobalData.DataEditLogic;
                // Edit skips CheckInputData: it only refreshes FormCtrlData from the view and
                // needs a measure point to continue.
                logic.FormCtrlData = view.SetupData(logic.FormCtrlData);

                var form = view.GetFormControlMeasurePoint();
                // With no measure point from the view, nothing is stored and the screen stays
                // open; otherwise the point is stored before DataEditFormCtrlRecordTabFragment is
                // opened.
                if (form != null)
                {
                    logic.FormCtrlData.FormControlMeasurePoint = form;
                    this.StartFragmentEx(typeof(DataEditFormCtrlRecordTabFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion

        #region イベント

        /// <summary>
        /// インスタンスを生成
        /// </summary>
        protected override  BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // The view comes from the shared logic, and its CtlItemClicked event is routed to
            // OnButtonOKClick, so choosing a control item checks the input and navigates just like
            // the OK button.
            var view = GlobalData.DataEditLogic.GetDataEditFormCtrlInputView();
            view.CtlItemClicked += OnButtonOKClick;
            return view;
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();

                var logic = GlobalData.DataEditLogic;
                var inputView = GetInstance();
                // On each resume the view's visibility is refreshed, its XSection is copied to the
                // shared logic and the controls are rebuilt, as long as both the view and the
                // logic exist.
                if (inputView != null && logic != null)
                {
                    inputView.SetVisible();
                    logic.XSection = GetInstance().XSection;
                    ReinitializeControls(Instance);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnCadControlEntityClicked(List<CadEntity> entList, MouseEventArgs me)
        {
            try
            {
                // Base handling runs before the tapped entities and the touch position are passed
                // on to the view for selection.
                base.OnCadControlEntityClicked(entList, me);

                // TIN図をタップしても測点が選択状態にならない
                var view = GetInstance();
                if (view != null)
                {
                    view.SetEntitySelected(entList, me);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion

        #region メニューイベント

        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);

                var view = Instance as DataEditFormCtrlInputView;
                var itemMenu = DataEditFormCtrlInputView.OptionMenuItem.Prev;
                // Prev and Next move the view to another cross-section; the map is redrawn only
                // when the view reports true, so on false nothing changes.
                if (sender.GetMenuItem(out itemMenu))
                {
                    switch (itemMenu)
                    {
                        case DataEditFormCtrlInputView.OptionMenuItem.Prev:
                            if (view.GetPrevData())
                            {
                                ReDrawXSection();
                            }
                            break;

                        case DataEditFormCtrlInputView.OptionMenuItem.Next:
                            if (view.GetNextData())
                            {
                                ReDrawXSection();
                            }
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
        /// Copies the view's index into ParcelableData, redraws the cross-section CAD image,
        /// invalidates the fragment, then refreshes visibility and controls, in that order.
        /// </summary>
        private void ReDrawXSection()
        {
            var view = GetInstance();
            this.ParcelableData.Index = view.Index;
            view.OnCadControlDrawBase(CadControlImageView.XSectionCadControl);
            Invalidate();
            view.SetVisible();
            ReinitializeControls(Instance);
        }
        #endregion
   }
}
