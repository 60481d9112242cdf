/*
 * Lists form-control cross sections for the user to pick, and routes the pick or popup actions to
 * the next screen. The view comes from GlobalData.SurveyFormCtrlLogic. OnCreateInstance also
 * builds a RoadPlanData on GlobalData.JobLogic from the logic's RoadPlanXSectionData. The Detail
 * and Map popup actions prepare that RoadPlanData with SetupXSection and then pass the selected
 * row's index. The options menu opens road selection or switches the measuring direction. OnResume
 * rebuilds the list, so it refreshes when the user comes back from those screens.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Support.V4.App;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace MelteRex.Droid
{
    public class SurveyFormCtrlXSectionSelectListFragment : BaseFormCtrlXSectionSelectListFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // The view is fetched before RoadPlanData is built, and RoadPlanData uses the same
            // logic object's RoadPlanXSectionData. The Detail and Map handlers depend on this
            // RoadPlanData existing.
            SurveyFormCtrlXSectionSelectListView xSectionCtrlView = GlobalData.SurveyFormCtrlLogic.GetSurveyFormCtrlXSectionSelectListView();
            GlobalData.JobLogic.RoadPlanData = new RoadPlanData(dataCenter, GlobalData.SurveyFormCtrlLogic.RoadPlanXSectionData);
            return xSectionCtrlView;
        }

        /// <summary>
        /// The ParcelableData from the base list click is forwarded unchanged, so the input
        /// fragment gets whatever the base class put into it for the tapped row.
        /// </summary>
        protected override void OnListView_ItemClickXSection(ParcelableData data)
        {
            try
            {
                StartFragmentEx(typeof(SurveyFormCtrlInputFragment), data);
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                // The base handler runs first. The switch below then acts only when GetMenuItem
                // reports success, so the initial RoadSelectMenu value matters only if that call
                // leaves the ref argument unchanged.
                base.OnOptionsItemSelected(sender, e);
                SurveyFormCtrlXSectionSelectListView view = Instance as SurveyFormCtrlXSectionSelectListView;

                SurveyFormCtrlXSectionSelectListView.OptionMenuItem menuItem = SurveyFormCtrlXSectionSelectListView.OptionMenuItem.RoadSelectMenu;
                if (SelectItemData.GetMenuItem<SurveyFormCtrlXSectionSelectListView.OptionMenuItem>(sender, ref menuItem))
                {
                    if (view != null)
                    {
                        switch (menuItem)
                        {
                            case SurveyFormCtrlXSectionSelectListView.OptionMenuItem.RoadSelectMenu:
                                // Road selection is a separate activity, and OnResume rebuilds the
                                // list when it returns.
                                ActivityParents.StartActivityModule(typeof(RoadSelectActivity));
                                break;
                            // Forward and backward share one path. The view is set up for the
                            // direction, rebuilt, and its controls reinitialized.
                            // InvalidateOptionsMenu makes Android rebuild the options menu so it
                            // reflects the new state.
                            case SurveyFormCtrlXSectionSelectListView.OptionMenuItem.MeasurementForword:
                            case SurveyFormCtrlXSectionSelectListView.OptionMenuItem.MeasurementBackward:
                                view.SetupMeasured(menuItem);
                                view.OnInitialzeView();
                                ReinitializeControls(view);
                                Activity.InvalidateOptionsMenu();
                                break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }

        /// <summary>
        /// The same GetMenuItem pattern as the options menu maps the popup entry to a handler; an
        /// entry that is neither Detail nor Map is ignored.
        /// </summary>
        protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
            try
            {
                base.OnPopupMenu_ItemClick(sender, e);
                SurveyFormCtrlXSectionSelectListView.PopupMenuItem menuItem = SurveyFormCtrlXSectionSelectListView.PopupMenuItem.DetailMenu;
                if (SelectItemData.GetMenuItem<SurveyFormCtrlXSectionSelectListView.PopupMenuItem>(sender, ref menuItem))
                {
                    switch (menuItem)
                    {
                        case SurveyFormCtrlXSectionSelectListView.PopupMenuItem.DetailMenu:
                            // The handlers are called directly with this and EventArgs.Empty; they
                            // ignore both arguments and use SelectData and Instance instead.
                            ItemMenuClick_Detail(this, EventArgs.Empty);
                            break;
                        case SurveyFormCtrlXSectionSelectListView.PopupMenuItem.MapMenu:
                            ItemMenuClick_Map(this, EventArgs.Empty);
                            break;
                    }
                }
            }
            catch (Exception e2)
            {
                MesBox.ShowUnexpected(e2);
            }
        }

        /// <summary>
        /// Runs after returning from road selection, input, detail or map screens. The view is
        /// reinitialized, the options menu invalidated and the controls rebuilt, so the list shows
        /// the current data.
        /// </summary>
        public override void OnResume()
        {
            try
            {
                base.OnResume();
                SurveyFormCtrlXSectionSelectListView view = Instance as SurveyFormCtrlXSectionSelectListView;
                if (view != null)
                {
                    view.OnInitialzeView();
                    Activity.InvalidateOptionsMenu();
                    ReinitializeControls(view);
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// Nothing happens without a selected row or a view instance. SetupXSection is called on
        /// the RoadPlanData built in OnCreateInstance before the selected row's position in
        /// Instance.ViewList is passed as ParcelableData.Index. For example, the third row gives
        /// Index 2 if GetSelectedIndex counts from zero.
        /// </summary>
        private void ItemMenuClick_Detail(object sender, EventArgs e)
        {
            try
            {
                if (SelectData != null && Instance != null)
                {
                    GlobalData.JobLogic.RoadPlanData.SetupXSection();
                    int index = GetSelectedIndex(SelectData, Instance.ViewList);
                    ParcelableData data = new ParcelableData();
                    data.Index = index;
                    StartFragmentEx(typeof(RoadPlanXSectionDetailTabFragment), data);
                }
            }
            catch (Exception e2)
            {
                MesBox.ShowUnexpected(e2);
            }
        }

        /// <summary>
        /// Identical to the detail handler except for the target fragment, so both read the same
        /// index from the same RoadPlanData setup.
        /// </summary>
        private void ItemMenuClick_Map(object sender, EventArgs e)
        {
            try
            {
                if (SelectData != null && Instance != null)
                {
                    GlobalData.JobLogic.RoadPlanData.SetupXSection();
                    int index = GetSelectedIndex(SelectData, Instance.ViewList);
                    ParcelableData data = new ParcelableData();
                    data.Index = index;
                    StartFragmentEx(typeof(RoadPlanXSectionMapFragment), data);
                }
            }
            catch (Exception e2)
            {
                MesBox.ShowUnexpected(e2);
            }
        }
    }
}
