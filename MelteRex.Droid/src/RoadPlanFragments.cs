/*
 * Android screens for browsing and editing road plan design data: centreline elements, vertical
 * points and cross sections. Each fragment gets its view model from
 * GlobalData.JobLogic.RoadPlanData or JobLogic in OnCreateInstance or OnCreate. List fragments
 * store the tapped row in SelectData, then map the menu sender to an enum and hand off to private
 * handlers that open further fragments with a ParcelableData carrying a list index or a record ID.
 * RoadPlanSubMenuActivity hosts the sub-menu that opens the three data areas. On a Road job,
 * leaving the vertical list by Back or app close recalculates centreline elevations and closes
 * only when the edit check passes. Every change made on a screen refreshes it by calling
 * OnInitialzeView and then ReinitializeControls.
 */
#region Using

using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

#endregion

namespace MelteRex.Droid
{

#region RoadPlanCenterLinePrimeListFragment class

/// <summary>
/// Read-only list of centreline prime items; its option menu opens the overall map and toggles the
/// element and intermediate point visibility flags on the shared view.
/// </summary>
public class RoadPlanCenterLinePrimeListFragment : BaseRoadPlanListFragment
{

#region BaseAndroid Support methods

/// <summary>
/// Returns the shared view held by RoadPlanData, so state such as the visibility flags outlasts
/// this fragment instance.
/// </summary>
protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
{
    return GlobalData.JobLogic.RoadPlanData.RoadPlanCenterLinePrimeListView;
}

public override void OnResume()
{
    // The view data is rebuilt and the controls rebound on every resume, before the base resume
    // runs; a failed cast leaves the list as it was.
    RoadPlanCenterLinePrimeListView instance = this.Instance as RoadPlanCenterLinePrimeListView;
    if (instance != null)
    {
        instance.OnInitialzeView();
        ReinitializeControls(instance);
    }
    
    base.OnResume();
}

#endregion

#region BaseFragment override methods

protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
{
    try
    {
        // A tap only records the selected row; the popup Detail action reads it later from
        // SelectData.
        this.SelectData = CustomFragmentAdapter.GetItem(sender, e);
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

protected override void OnOptionsItemSelected(object sender, EventArgs e)
{
    try
    {
        base.OnOptionsItemSelected(sender, e);
        // The Map value is only there because a ref argument must be definitely assigned; the
        // switch runs only when GetMenuItem returns true.
        RoadPlanCenterLinePrimeListView.OptionMenuItem item = RoadPlanCenterLinePrimeListView.OptionMenuItem.Map;
        if (SelectItemData.GetMenuItem(sender, ref item))
        {
            switch (item)
            {
                case RoadPlanCenterLinePrimeListView.OptionMenuItem.Map:
                    ItemMenuClick_MapAll(this, EventArgs.Empty);
                    break;
                case RoadPlanCenterLinePrimeListView.OptionMenuItem.VisibleElementPnt:
                    ItemMenuClick_ElementPnt(this, EventArgs.Empty);
                    break;
                case RoadPlanCenterLinePrimeListView.OptionMenuItem.VisibleIntermediatePnt:
                    ItemMenuClick_IntermediatePnt(this, EventArgs.Empty);
                    break;
            }
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
{
    try
    {
        base.OnPopupMenu_ItemClick(sender, e);
        // Same pattern as the option menu; Detail is the only popup entry this list handles.
        RoadPlanCenterLinePrimeListView.PopupMenuItem item = RoadPlanCenterLinePrimeListView.PopupMenuItem.Detail;
        if (SelectItemData.GetMenuItem(sender, ref item))
        {
            switch (item)
            {
                case RoadPlanCenterLinePrimeListView.PopupMenuItem.Detail:
                    ItemMenuClick_Detail(this, EventArgs.Empty);
                    break;
            }
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

#endregion

#region event methods

private void ItemMenuClick_Detail(object sender, EventArgs e)
{
    try
    {
        // Both a selected row and a view are required, because the detail fragment is given only a
        // position in Instance.ViewList and not the row itself.
        if (this.SelectData != null && this.Instance != null)
        {
            // GetSelectedIndex works out the index from the stored selection and the view's list;
            // the detail fragment uses that number to find the item again.
            int index = GetSelectedIndex(this.SelectData, this.Instance.ViewList);
            ParcelableData input = new ParcelableData();
            input.Index = index;
            base.StartFragmentEx(typeof(RoadPlanCenterLinePrimeDetailFragment), input);
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

private void ItemMenuClick_MapAll(object sender, EventArgs e)
{
    try
    {
        StartFragmentEx(typeof(CenterLineMapAllFlagment));
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

private void ItemMenuClick_ElementPnt(object sender, EventArgs e)
{
    try
    {
        RoadPlanCenterLinePrimeListView instance = this.Instance as RoadPlanCenterLinePrimeListView;
        // Activity is required because InvalidateOptionsMenu is called on it; when the fragment
        // has no activity the flag is not toggled at all.
        if (instance != null && this.Activity != null)
        {
            // The flag is flipped, the list rebuilt and the controls rebound, in that order, so
            // the rebuilt list already uses the new flag value.
            instance.VisibleElementPnt = ! instance.VisibleElementPnt;
            instance.OnInitialzeView();
            ReinitializeControls(instance);
            // InvalidateOptionsMenu makes Android build the options menu again, so the menu entry
            // can show the new visibility state.
            this.Activity.InvalidateOptionsMenu();
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

private void ItemMenuClick_IntermediatePnt(object sender, EventArgs e)
{
    try
    {
        RoadPlanCenterLinePrimeListView instance = this.Instance as RoadPlanCenterLinePrimeListView;
        if (instance != null && this.Activity != null)
        {
            instance.VisibleIntermediatePnt = ! instance.VisibleIntermediatePnt;
            instance.OnInitialzeView();
            ReinitializeControls(instance);
            this.Activity.InvalidateOptionsMenu();
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

#endregion

}

#endregion

#region RoadPlanCenterLinePrimeDetailFragment class

/// <summary>
/// Detail screen for one centreline prime item, opened with the list index set by the prime list.
/// </summary>
public class RoadPlanCenterLinePrimeDetailFragment : BaseDetailFragment
{

#region BaseAndroid Support methods

protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
{
    return GlobalData.JobLogic.RoadPlanData.RoadPlanCenterLinePrimeDetailView;
}

public override void OnStart()
{
    try
    {
        base.OnStart();
        // OnVisibleButton runs after base.OnStart so that it works on controls the base start has
        // already set up.
        this.OnVisibleButton();
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

#endregion

}

#endregion

#region RoadPlanSubMenuActivity class

/// <summary>
/// Activity that opens the road plan sub-menu and steps in on Back when the vertical list is open
/// for a Road job.
/// </summary>
[Activity]
public class RoadPlanSubMenuActivity : BaseActivity
{

#region BaseFragment override methods

public override String ApplicationTitle { get { return AppResources.MainMenu_Job_DesignData; } }

protected override void OnCreate(Bundle bundle)
{
    try
    {
        base.OnCreate(bundle);
        // The bundle is passed on so StartFragment can take account of saved state when the
        // activity is created again.
        StartFragment(bundle, typeof(RoadPlanSubMenuFragment));
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

public override Boolean DispatchKeyEvent(KeyEvent e)
{
    try
    {
        // Back on the vertical list of a road job recalculates centreline elevations under a
        // progress dialog before the fragment closes. Only a key-down Back starts it, so the
        // matching key-up does not start the calculation a second time; neither goes to base.
        if (e.KeyCode == Keycode.Back && 
            this.CurrentFragment.GetType() == typeof(RoadPlanVerticalListFragment) &&
            GlobalData.DataCenter.JobInfo.JobType == JobType.Road)
        {
            if (e.Action == KeyEventActions.Down)
            {
                // The dialog is stored on the current fragment so DoVerticalCalc can reach it and
                // dismiss it when the work ends.
                this.CurrentFragment.Progress = new CustomProgressDialog(this);
                this.CurrentFragment.Progress.Message = AppResources.CommonMessage_ProgressDoing;
                this.CurrentFragment.Progress.Show(DoVerticalCalc);
            }
            return true;
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }

    // The base dispatch runs for every other key event. The fragment is closed only from
    // DoVerticalCalc, once the edit check passes.
    return base.DispatchKeyEvent(e);
}

/// <summary>
/// Runs as the progress dialog's work. It recalculates elevations on the shared DataCenter and
/// closes the vertical list only when CheckEditData returns true; otherwise the user stays on the
/// list.
/// </summary>
private void DoVerticalCalc()
{
    try
    {
        VerticalTool.CalcCenterLineElevation(GlobalData.DataCenter);
        if (VerticalTool.CheckEditData(GlobalData.DataCenter))
        {
            this.CurrentFragment.FinishFragment();
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
    finally
    {
        // The dismiss is in finally so the dialog closes whether the calculation succeeds, fails
        // the check or throws.
        this.CurrentFragment.Progress.Dismiss();
    }
}

#endregion

}

#endregion

#region RoadPlanSubMenuFragment class

/// <summary>
/// Menu of the three road plan data areas; each entry starts the matching fragment.
/// </summary>
public class RoadPlanSubMenuFragment : BaseFragment
{

#region BaseAndroid Support methods

protected override BaseView OnCreateInstance(DataCenter dataCenter)
{
    return GlobalData.JobLogic.GetRoadPlanSubMenuView();
}

#endregion

#region BaseFragment override methods

protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
{
    try
    {
        // The cast gives null when the tapped item is not a ViewDetail, and GetMenuItem then
        // decides whether anything is opened.
        ViewDetail view = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;
        // The initial value is required by the ref argument; the switch runs only when GetMenuItem
        // returns true.
        RoadPlanSubMenuView.MenuItem item = RoadPlanSubMenuView.MenuItem.CenterLineData;
        if (SelectItemData.GetMenuItem(view, ref item))
        {
            switch (item)
            {
                case RoadPlanSubMenuView.MenuItem.CenterLineData:
                    StartFragment(typeof(RoadCenterLineTabFragment));
                    break;
                case RoadPlanSubMenuView.MenuItem.VerticalData:
                    StartFragment(typeof(RoadPlanVerticalListFragment));
                    break;
                case RoadPlanSubMenuView.MenuItem.XSectionData:
                    StartFragment(typeof(RoadPlanXsectionTabFragment));
                    break;
            }
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

#endregion

}

#endregion

#region RoadCenterLineTabFragment class

/// <summary>
/// Tab host for the centreline lists; the set of tabs depends on the job type, and the tab names
/// come from the view's TabNameList.
/// </summary>
public class RoadCenterLineTabFragment : BaseTabFragment
{

#region BaseAndroid Support methods

private RoadCenterLineTabView Instance { get; set; }

public override void OnCreate(Bundle savedInstanceState)
{
    try
    {
        base.OnCreate(savedInstanceState);
        // If the view is null, no tabs are added and the fragment opens with whatever
        // TabContentList the base set up.
        this.Instance = GlobalData.JobLogic.RoadPlanData.RoadCenterLineTabView;
        if (this.Instance != null)
        {
            List<TabContent> list = this.TabContentList;
            // Only Road jobs get the input element tab, so for other job types every later tab
            // sits one place earlier in the list.
            if (GlobalData.DataCenter.JobInfo.JobType == JobType.Road)
            {
                AddTabContentList(typeof(RoadPlanCenterLineInputElementListFragment), this.Instance.TabNameList, ref list);
            }
            AddTabContentList(typeof(RoadPlanCenterLineGmElementListFragment), this.Instance.TabNameList, ref list);
            AddTabContentList(typeof(RoadPlanCenterLinePrimeListFragment), this.Instance.TabNameList, ref list);
            AddTabContentList(typeof(RoadPlanCenterLineBrakeListFragment), this.Instance.TabNameList, ref list);
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

/// <summary>
/// Adds one tab, named from tabNameList by the number of tabs already in the list. For a non-Road
/// job the Gm element tab is added with count 0; for a Road job it is added with count 1, after the
/// input tab. Returns false and adds nothing when either list is null or the name is null or empty,
/// so the next call passes the same count again.
/// </summary>
private static Boolean AddTabContentList(Type fragmentType, List<String> tabNameList, ref List<TabContent> tabContentList)
{
    if (tabNameList != null && tabContentList != null)
    {
        int count = tabContentList.Count;
        String name = Util.Find(tabNameList, count);
        if (!String.IsNullOrEmpty(name))
        {
            TabContent content = new TabContent(fragmentType, name);
            tabContentList.Add(content);
            return true;
        }
    }
    return false;
}

public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
{
    View view = null;
    try
    {
        view = base.OnCreateView(inflater, container, savedInstanceState);
        // The header row comes from the view. If Instance is null the access throws, the catch
        // shows the message, and the view from the base call is still returned.
        this.InitializeListViewTop(view, this.Instance.ViewListTop, this.Instance.ViewListTopBackColor, null);
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
    return view;
}

#endregion

}

#endregion

#region RoadPlanVerticalListFragment class

/// <summary>
/// List of vertical points; on Road jobs it also allows add, edit and delete, and leaving it
/// triggers the elevation recalculation.
/// </summary>
public class RoadPlanVerticalListFragment : BaseRoadPlanListFragment
{

#region BaseAndroid Support methods

protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
{
    return GlobalData.JobLogic.RoadPlanData.RoadPlanVerticalListView;
}

public override void OnStart()
{
    try
    {
        base.OnStart();

        // The OK button becomes Add only on Road jobs; other job types get no button, so they
        // cannot add points here.
        if (GlobalData.DataCenter.JobInfo.JobType == JobType.Road)
        {
            this.VisibleButtonOK = true;
            this.ButtonOKCaption = AppResources.CommonCaption_Add;
        }
        else
        {
            this.VisibleButtonOK = false;
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

#endregion

#region BaseFragment override methods

protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
{
    try
    {
        this.SelectData = CustomFragmentAdapter.GetItem(sender, e);
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

protected override void OnOptionsItemSelected(object sender, EventArgs e)
{
    try
    {
        base.OnOptionsItemSelected(sender, e);
        RoadPlanVerticalListView.OptionMenuItem item = RoadPlanVerticalListView.OptionMenuItem.Map;
        if (SelectItemData.GetMenuItem(sender, ref item))
        {
            switch (item)
            {
                case RoadPlanVerticalListView.OptionMenuItem.Map:
                    ItemMenuClick_Map(this, EventArgs.Empty);
                    break;
            }
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
{
    try
    {
        base.OnPopupMenu_ItemClick(sender, e);
        // Detail opens by list index, while Edit and Delete work on the DbPVIPnt record behind the
        // selected row.
        RoadPlanVerticalListView.PopupMenuItem item = RoadPlanVerticalListView.PopupMenuItem.Detail;
        if (SelectItemData.GetMenuItem(sender, ref item))
        {
            switch (item)
            {
                case RoadPlanVerticalListView.PopupMenuItem.Detail:
                    ItemMenuClick_Detail(this, EventArgs.Empty);
                    break;
                case RoadPlanVerticalListView.PopupMenuItem.Edit:
                    ItemMenuClick_Edit(this, EventArgs.Empty);
                    break;
                case RoadPlanVerticalListView.PopupMenuItem.Delete:
                    ItemMenuClick_Delete(this, EventArgs.Empty);
                    break;
            }
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

/// <summary>
/// The same gate as the activity's Back handling: on a Road job, elevations are recalculated and
/// the base close runs only when CheckEditData returns true. For other job types it closes with no
/// check.
/// </summary>
protected override void OnOptionsItemAppCloseSelected(object sender, EventArgs e)
{
    try
    {
        if (GlobalData.DataCenter.JobInfo.JobType == JobType.Road)
        {
            VerticalTool.CalcCenterLineElevation(GlobalData.DataCenter);
            if (VerticalTool.CheckEditData(GlobalData.DataCenter))
            {
                base.OnOptionsItemAppCloseSelected(sender, e);
            }
        }
        else
        {
            base.OnOptionsItemAppCloseSelected(sender, e);
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

protected override void OnButtonOKClick(object sender, EventArgs e)
{
    try
    {
        base.OnButtonOKClick(sender, e);
        // Opens the input fragment with no ParcelableData, unlike Edit, which passes the point ID.
        StartFragmentEx(typeof(RoadPlanVerticalInputFragment));
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

#endregion

#region event methods

private void ItemMenuClick_Detail(object sender, EventArgs e)
{
    try
    {
        if (this.SelectData != null && this.Instance != null)
        {
            int index = GetSelectedIndex(this.SelectData, this.Instance.ViewList);
            ParcelableData input = new ParcelableData();
            input.Index = index;
            StartFragment(typeof(RoadPlanVerticalDetailFragment), input);
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

private void ItemMenuClick_Edit(object sender, EventArgs e)
{
    try
    {
        RoadPlanVerticalListView instance = this.Instance as RoadPlanVerticalListView;
        // Gives null when nothing usable is selected, and the edit is then skipped.
        DbPVIPnt dbPVIPnt = GetDbPVIPnt(this.SelectData);
        if (dbPVIPnt != null && instance != null)
        {
            ParcelableData input = new ParcelableData();
            // The point is identified by its PVIPntID; Index is set to -1 because no list position
            // is used on this path.
            input.ID = dbPVIPnt.PVIPntID;
            input.Index = -1;
            base.StartFragmentEx(typeof(RoadPlanVerticalInputFragment), input);
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

/// <summary>
/// async void handler; the await sits inside the try, so an exception from DeleteData still reaches
/// the catch below.
/// </summary>
private async void ItemMenuClick_Delete(object sender, EventArgs e)
{
    try
    {
        RoadPlanVerticalListView instance = this.Instance as RoadPlanVerticalListView;
        DbPVIPnt dbPVIPnt = GetDbPVIPnt(this.SelectData);
        if (dbPVIPnt != null && instance != null)
        {
            // The list is rebuilt only when DeleteData returns true; on false the view stays
            // unchanged.
            if (await instance.DeleteData(dbPVIPnt))
            {
                instance.OnInitialzeView();
                ReinitializeControls(this.Instance);
            }
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

/// <summary>
/// Pulls the DbPVIPnt out of a ViewDetail's SelectItemData. Gives null when the input is null, is
/// not a ViewDetail, or holds other data.
/// </summary>
private static DbPVIPnt GetDbPVIPnt(BaseViewObject input)
{
    ViewDetail detail = input as ViewDetail;
    if (detail != null)
    {
        return detail.SelectItemData.Data as DbPVIPnt;
    }
    return null;
}

private void ItemMenuClick_Map(object sender, EventArgs e)
{
    try
    {
        StartFragment(typeof(RoadPlanVerticalMapFragment));
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

#endregion

}

#endregion

#region RoadPlanVerticalDetailFragment class

/// <summary>
/// Detail screen for one vertical point, opened with the index set by the vertical list.
/// </summary>
public class RoadPlanVerticalDetailFragment : BaseDetailFragment
{

#region BaseAndroid Support methods

protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
{
    return GlobalData.JobLogic.RoadPlanData.RoadPlanVerticalDetailView;
}

public override void OnStart()
{
    try
    {
        base.OnStart();
        this.OnVisibleButton();
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

#endregion

}

#endregion

#region RoadPlanVerticalMapFragment class

/// <summary>
/// Map of the vertical data, with the selection and previous/next behaviour inherited from its base
/// class.
/// </summary>
public class RoadPlanVerticalMapFragment : BaseSelectMapPrevNextFragment
{

#region BaseAndroid Support methods

protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
{
    return GlobalData.JobLogic.RoadPlanData.RoadPlanVerticalMapView;
}

#endregion

}

#endregion

#region RoadPlanXsectionTabFragment class

/// <summary>
/// Two fixed tabs, added in this order: the cross-section list first, then the user cross-section
/// selection.
/// </summary>
public class RoadPlanXsectionTabFragment : BaseTabFragment
{

#region BaseAndroid Support methods

public override void OnCreate(Bundle savedInstanceState)
{
    try
    {
        base.OnCreate(savedInstanceState);
        TabContent tab1Content = new TabContent(typeof(RoadPlanXSectionListFragment), AppResources.CommonItem_XSection);
        TabContent tab2Content = new TabContent(typeof(RoadPlanUserXSectionSelectFragment), AppResources.CommonItem_XSectionUser);
        this.TabContentList.Add(tab1Content);
        this.TabContentList.Add(tab2Content);
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }

}

#endregion

}

#endregion

#region RoadPlanXSectionListFragment class

/// <summary>
/// List of cross sections, with a per-row popup menu whose entries the view sets for each row, a
/// road selection option and, on Road jobs, an Add button.
/// </summary>
public class RoadPlanXSectionListFragment : BaseRoadPlanListFragment
{

#region BaseAndroid Support methods

protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
{
    return GlobalData.JobLogic.RoadPlanData.RoadPlanXSectionListView;
}

public override void OnStart()
{
    try
    {
        base.OnStart();

        // As on the vertical list, the Add button is shown only for Road jobs.
        if (GlobalData.DataCenter.JobInfo.JobType == JobType.Road)
        {
            this.VisibleButtonOK = true;
            this.ButtonOKCaption = AppResources.CommonCaption_Add;
        }
        else
        {
            this.VisibleButtonOK = false;
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

public override void OnResume()
{
    try
    {
        // Unlike the prime list, the base resume runs first and the list is rebuilt after it.
        base.OnResume();
        RoadPlanXSectionListView instance = this.Instance as RoadPlanXSectionListView;
        if (instance != null)
        {
            instance.OnInitialzeView();
            ReinitializeControls(this.Instance);
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

#endregion

#region BaseFragment override methods

protected override void OnListView_ItemMenuClick(object sender, EventArgs e)
{
    try
    {
        // The row is found from the ListView and the control that raised the menu, not from
        // SelectData.
        ViewDetail input = CustomFragmentAdapter.GetItem(this.ListView, sender) as ViewDetail;
        RoadPlanXSectionListView instance = this.Instance as RoadPlanXSectionListView;
        if (input != null && instance != null)
        {
            // The view sets the popup menu for this row before the base handler runs; when the row
            // or view is missing, the base handler is not called and no menu appears.
            instance.SetPopupMenu(input);
            base.OnListView_ItemMenuClick(sender, e);
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
{
    try
    {
        base.OnPopupMenu_ItemClick(sender, e);
        RoadPlanXSectionListView.PopupMenuItem item = RoadPlanXSectionListView.PopupMenuItem.Detail;
        if (SelectItemData.GetMenuItem(sender, ref item))
        {
            switch (item)
            {
                case RoadPlanXSectionListView.PopupMenuItem.Detail:
                    ItemMenuClick_Detail(this, EventArgs.Empty);
                    break;
                case RoadPlanXSectionListView.PopupMenuItem.Map:
                    ItemMenuClick_Map(this, EventArgs.Empty);
                    break;
                case RoadPlanXSectionListView.PopupMenuItem.Edit:
                    ItemMenuClick_Edit(this, EventArgs.Empty);
                    break;
                case RoadPlanXSectionListView.PopupMenuItem.Delete:
                    ItemMenuClick_Delete(this, EventArgs.Empty);
                    break;
            }
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

protected override void OnOptionsItemSelected(object sender, EventArgs e)
{
    try
    {
        base.OnOptionsItemSelected(sender, e);
        RoadPlanXSectionListView.OptionMenuItem item = RoadPlanXSectionListView.OptionMenuItem.RoadSelect;
        if (SelectItemData.GetMenuItem(sender, ref item))
        {
            switch (item)
            {
                case RoadPlanXSectionListView.OptionMenuItem.RoadSelect:
                    // Road selection opens a separate activity through ActivityParents rather than
                    // a fragment inside this activity.
                    ActivityParents.StartActivityModule(typeof(RoadSelectActivity));
                    break;
            }
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

protected override void OnButtonOKClick(object sender, EventArgs e)
{
    try
    {
        base.OnButtonOKClick(sender, e);
        // Opens the name input with no input data, while Edit passes the cross section's
        // BuildFormID.
        StartFragmentEx(typeof(RoadPlanXSectionInputNameFragment));
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

#endregion

#region event methods

private void ItemMenuClick_Detail(object sender, EventArgs e)
{
    try
    {
        if (this.SelectData != null && this.Instance != null)
        {
            // SetupXSection is called before both the detail and the map screens are opened, so
            // the shared road plan data is prepared before they read it.
            GlobalData.JobLogic.RoadPlanData.SetupXSection();
            int index = GetSelectedIndex(this.SelectData, this.Instance.ViewList);
            ParcelableData input = new ParcelableData();
            input.Index = index;
            StartFragmentEx(typeof(RoadPlanXSectionDetailTabFragment), input);
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

private void ItemMenuClick_Edit(object sender, EventArgs e)
{
    try
    {
        // Edit works only when the selected row holds XSectionData; its BuildFormID becomes the ID
        // given to the name input fragment.
        XSectionData data = this.SelectData.SelectItemData.Data as XSectionData;
        if (data != null)
        {
            ParcelableData input = new ParcelableData();
            input.ID = data.XSection.BuildFormID;
            StartFragmentEx(typeof(RoadPlanXSectionInputNameFragment), input);
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

/// <summary>
/// Deleting takes two steps: IsDelete is awaited first, and only when it returns true does DoWork
/// run under a progress dialog.
/// </summary>
private async void ItemMenuClick_Delete(object sender, EventArgs e)
{
    try
    {
        RoadPlanXSectionListView instance = this.Instance as RoadPlanXSectionListView;
        XSectionData data = this.SelectData.SelectItemData.Data as XSectionData;
        if (instance != null && data != null)
        {
            if (await instance.IsDelete(data.XSection))
            {
                // The dialog is stored in Progress so DoWork can dismiss it in its finally block.
                this.Progress = new CustomProgressDialog(this.Activity);
                this.Progress.Message = AppResources.CommonMessage_ProgressDeleting;
                this.Progress.Show(DoWork);
            }
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

/// <summary>
/// This runs as the work of the progress dialog. The dialog is dismissed in finally, whether the
/// delete succeeds, fails or throws.
/// </summary>
private void DoWork()
{
    try
    {
        RoadPlanXSectionListView instance = this.Instance as RoadPlanXSectionListView;
        // DoWork reads the selection again instead of getting it from the caller, so it acts on
        // whatever row SelectData points to when the dialog runs the work.
        XSectionData data = this.SelectData.SelectItemData.Data as XSectionData;
        // The list is refreshed only when Delete returns true; a false result leaves the list as
        // it was.
        if (instance != null && data != null && instance.Delete(data.XSection))
        {
            instance.OnInitialzeView();
            ReinitializeControls(this.Instance);
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
    finally
    {
        this.Progress.Dismiss();
    }
}

/// <summary>
/// Opens the cross-section map at the selected row's index, after the same SetupXSection call that
/// the detail screen uses.
/// </summary>
private void ItemMenuClick_Map(object sender, EventArgs e)
{
    try
    {
        if (this.SelectData != null && this.Instance != null)
        {
            GlobalData.JobLogic.RoadPlanData.SetupXSection();
            int index = GetSelectedIndex(this.SelectData, this.Instance.ViewList);
            ParcelableData input = new ParcelableData();
            input.Index = index;
            StartFragmentEx(typeof(RoadPlanXSectionMapFragment), input);
        }
    }
    catch (Exception exception)
    {
        MesBox.ShowUnexpected(exception);
    }
}

#endregion

}

#endregion

}
