/*
 * Division point selection, offered as a list tab and a map tab over the same
 * GlobalData.StakeoutDivisionLogic. Both pages toggle point selections through their view, then
 * refresh the controls, set the OK button's enabled state from IsOKEnabled, and redraw. On OK each
 * page asks its view for a coordinate list. A non-null list is stored in CogoLogic as a Division
 * result, BackPageType is set to the reference position fragment that matches the division style,
 * and the shared result tabs are opened.
 */
using Android.OS;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using static ObveDex.Mobile.App.CogoLogic;

namespace MelteRex.Droid
{
    public class CogoDivisionPointsSelectTabFragment : BaseTabFragment
    {
        #region Public methods │ Overridden from BaseFragment

        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                TabContent tabListData = new TabContent(typeof(CogoDivisionPointsSelectListFragment),
                    AppResources.CommonItem_List);
                TabContent tabMapData = new TabContent(typeof(CogoDivisionPointsSelectMapFragment),
                    AppResources.CommonItem_Map);
                // List first, then map; this order sets the tab order.
                TabContentList.Add(tabListData);
                TabContentList.Add(tabMapData);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }

    /// <summary>
    /// List tab: each row click toggles one division point.
    /// </summary>
    public class CogoDivisionPointsSelectListFragment : BaseFragment
    {
        #region Protected methods │ Overridden from BaseFragment

        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new CogoDivisionPointsSelectListView(GlobalData.StakeoutDivisionLogic);
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();

                // This is done in OnResume rather than OnStart, so visibility and enabled state
                // are set again each time the fragment resumes.
                VisibleButtonOK = true;                        // 表示ボタン[OK]

                var view = Instance as CogoDivisionPointsSelectListView;
                if (view != null)
                {
                    // OnInitialzeView rebuilds the view's data before ReinitializeControls redraws
                    // it. IsOKEnabled is read only afterwards, so it matches the rebuilt state.
                    view.OnInitialzeView();
                    ReinitializeControls(view);
                    EnabledButtonOK = view.IsOKEnabled;
                }

            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // GetItem's result is cast to ViewObject; a click that yields anything else gives
                // null and is ignored.
                var item = CustomFragmentAdapter.GetItem(sender, e) as ViewObject;
                var view = Instance as CogoDivisionPointsSelectListView;
                if (item != null && view != null)
                {
                    // IsOKEnabled is read only after the toggle and the control rebuild, so the
                    // button follows the changed selection.
                    view.ChangeCheckedState(item);
                    ReinitializeControls(Instance);
                    EnabledButtonOK = view.IsOKEnabled;
                    UpdateDisplay();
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
                base.OnButtonOKClick(sender, e);

                var view = Instance as CogoDivisionPointsSelectListView;
                if (view != null)
                {
                    // DoWork returns the selected coordinates, or null; with null nothing is
                    // stored and the page stays open.
                    var coordList = view.DoWork();
                    if (coordList != null)
                    {
                        GlobalData.CogoLogic.SetCoordCalc(coordList, CogoType.Division);
                        // The back page is picked from the division style. For any other style
                        // value, BackPageType keeps whatever it held before.
                        switch (GlobalData.StakeoutDivisionLogic.DisisionType)
                        {
                            case BaseStakeoutDivisionLogic.DivisionStyle.Line:
                                GlobalData.CogoLogic.BackPageType = typeof(CogoDivisionLineReferencePositionFragment);
                                break;
                            case BaseStakeoutDivisionLogic.DivisionStyle.Circle:
                                GlobalData.CogoLogic.BackPageType = typeof(CogoDivisionCircleReferencePositionFragment);
                                break;
                            case BaseStakeoutDivisionLogic.DivisionStyle.Curve:
                                GlobalData.CogoLogic.BackPageType = typeof(CogoDivisionCurveReferencePositionFragment);
                                break;
                        }
                        // StartFragmentEx runs only after both the coordinates and BackPageType
                        // are stored.
                        StartFragmentEx(typeof(CogoResultTabFragment));
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }

    /// <summary>
    /// Map tab counterpart of the list tab: the selection comes from CAD entity picks instead of
    /// list row clicks.
    /// </summary>
    public class CogoDivisionPointsSelectMapFragment : BaseSelectMapFragment
    {
        #region Protected methods │ Overridden from BaseFragment

        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new CogoDivisionPointsSelectMapView(GlobalData.StakeoutDivisionLogic);
        }

        protected override bool SaveZoomRange
        {
            get { return false; }
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();

                VisibleButtonOK = true;                        // 表示ボタン[OK]

                var view = Instance as CogoDivisionPointsSelectMapView;
                if (view != null)
                {
                    // Only the enabled state is refreshed on resume; unlike the list tab, the map
                    // view is not reinitialized here.
                    EnabledButtonOK = view.IsOKEnabled;
                }

            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnCadControlEntitySelected(List<ObveDex.Mobile.Cad.CadEntity> entList, ObveDex.Mobile.Cad.MouseEventArgs me)
        {
            try
            {
                // The base class handles the pick first. The view then updates its own selected
                // points from the same entity list and mouse event.
                base.OnCadControlEntitySelected(entList, me);
                
                var view = Instance as CogoDivisionPointsSelectMapView;
                if (view != null)
                {
                    // Same refresh order as the list tab: update the selection, rebuild controls,
                    // read IsOKEnabled, then redraw.
                    view.SetEntitySelected(entList, me);
                    ReinitializeControls(Instance);
                    EnabledButtonOK = view.IsOKEnabled;
                    UpdateDisplay();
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
                base.OnButtonOKClick(sender, e);

                var view = Instance as CogoDivisionPointsSelectMapView;
                if (view != null)
                {
                    // Same commit path as the list tab: a null list leaves the page open, and a
                    // non-null one is stored as a Division result before navigating.
                    var coordList = view.DoWork();
                    if (coordList != null)
                    {
                        GlobalData.CogoLogic.SetCoordCalc(coordList, CogoType.Division);
                        switch (GlobalData.StakeoutDivisionLogic.DisisionType)
                        {
                            case BaseStakeoutDivisionLogic.DivisionStyle.Line:
                                GlobalData.CogoLogic.BackPageType = typeof(CogoDivisionLineReferencePositionFragment);
                                break;
                            case BaseStakeoutDivisionLogic.DivisionStyle.Circle:
                                GlobalData.CogoLogic.BackPageType = typeof(CogoDivisionCircleReferencePositionFragment);
                                break;
                            case BaseStakeoutDivisionLogic.DivisionStyle.Curve:
                                GlobalData.CogoLogic.BackPageType = typeof(CogoDivisionCurveReferencePositionFragment);
                                break;
                        }
                        StartFragmentEx(typeof(CogoResultTabFragment));
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }
}
