/*
 * Lists cross-sections for form-control data editing and takes the user from a chosen section to
 * its input, detail or map screen. Creating the view also builds a new RoadPlanData in the job
 * logic from the data-edit cross-section data; the Detail and Map items later prepare it with
 * SetupXSection. Options items filter the list by measured state or open road selection, and each
 * resume rebuilds the list and the menu.
 */
using Android.Widget;
using Android.Views;

using ObveDex.Mobile.App;

using System;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class DataEditFormCtrlXSectionSelectListFragment : BaseFormCtrlXSectionSelectListFragment
    {
        protected override  BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            var view = GlobalData.DataEditLogic.GetSurveyFormCtrlXSectionSelectListView();
            // A new RoadPlanData replaces the job logic's one each time the view is created; it is
            // built from the data center and the data-edit logic's cross-section data.
            GlobalData.JobLogic.RoadPlanData = new RoadPlanData(dataCenter, GlobalData.DataEditLogic.RoadPlanXSectionData);
            return view;
        }

        /// <summary>
        /// Tapping a cross-section opens the input screen and passes it the row's parcelable data.
        /// </summary>
        protected override void OnListView_ItemClickXSection(ParcelableData data)
        {
            try
            {
                this.StartFragmentEx(typeof(DataEditFormCtrlInputFragment), data);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);

                var view = Instance as SurveyFormCtrlXSectionSelectListView;
                var itemMenu = SurveyFormCtrlXSectionSelectListView.OptionMenuItem.All;
                // Handling needs both a recognised menu item and a list view; otherwise the
                // selection is ignored after the base handling.
                if(sender.GetMenuItem(out itemMenu) &&
                   view != null)
                {
                    switch(itemMenu)
                    {
                        case SurveyFormCtrlXSectionSelectListView.OptionMenuItem.All:
                        case SurveyFormCtrlXSectionSelectListView.OptionMenuItem.Measured:
                        case SurveyFormCtrlXSectionSelectListView.OptionMenuItem.UnMeasured:
                            // The three filter items share one path: apply the filter,
                            // reinitialise the view, rebuild the controls, then invalidate the
                            // options menu so Android redraws it.
                            view.SetupMeasured(itemMenu);
                            view.OnInitialzeView();
                            this.ReinitializeControls(view);
                            this.Activity.InvalidateOptionsMenu();
                            break;

                        case SurveyFormCtrlXSectionSelectListView.OptionMenuItem.XSectionSelect:
                            // Road selection opens a separate activity instead of a fragment.
                            ActivityParents.StartActivityModule(typeof(RoadSelectActivity));
                            break;
                    }
                }
            }
            catch(Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
            try
            {
                // After the base handling, only Detail and Map are acted on.
                base.OnPopupMenu_ItemClick(sender, e);

                var itemMenu = SurveyFormCtrlXSectionSelectListView.PopupMenuItem.Detail;
                if (sender.GetMenuItem(out itemMenu))
                {
                    switch (itemMenu)
                    {
                        case SurveyFormCtrlXSectionSelectListView.PopupMenuItem.Detail:
                            ItemMenuClick_Detail(this, EventArgs.Empty);
                            break;

                        case SurveyFormCtrlXSectionSelectListView.PopupMenuItem.Map:
                            ItemMenuClick_Map(this, EventArgs.Empty);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();

                // Rebuilds the list, the options menu and the controls each time the fragment
                // resumes, so returning from another screen shows current data.
                var view = Instance as SurveyFormCtrlXSectionSelectListView;
                if (view != null)
                {
                    view.OnInitialzeView();
                    this.Activity.InvalidateOptionsMenu();
                    this.ReinitializeControls(view);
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
                // Nothing happens when no row is selected or no view exists.
                if (SelectData != null && Instance != null)
                {
                    // Road plan cross-sections are set up first; then the selected row's position
                    // in the view list becomes the index passed on to the detail tabs.
                    GlobalData.JobLogic.RoadPlanData.SetupXSection();
                    var index = GetSelectedIndex(SelectData, Instance.ViewList);
                    var data = new ParcelableData();
                    data.Index = index;
                    this.StartFragmentEx(typeof(RoadPlanXSectionDetailTabFragment), data);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }


        /// <summary>
        /// 「地図」
        /// </summary>
        private void ItemMenuClick_Map(object sender, EventArgs e)
        {
            try
            {
                if (SelectData != null && Instance != null)
                {
                    // Same preparation as Detail, but the index is passed to the cross-section map
                    // screen.
                    GlobalData.JobLogic.RoadPlanData.SetupXSection();
                    var index = GetSelectedIndex(SelectData, Instance.ViewList);
                    var data = new ParcelableData();
                    data.Index = index;
                    this.StartFragmentEx(typeof(RoadPlanXSectionMapFragment), data);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
