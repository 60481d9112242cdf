/*
 * Base class for measurement screens. Subclasses assign the pager and the two label views. When
 * the fragment starts, the pager is filled from the BaseMeasureView's page list, and
 * ReinitializeTopView copies the point name and title into the labels. The measure button setters
 * run on the UI thread, so background code can call them, and they do nothing while the fragment
 * has no Activity. Tapping the point name opens an input dialog filled from the view model's
 * PointName; on OK the value is written back and the labels are redrawn. Subclasses implement
 * OnCheckConnect and override the empty event hooks they need.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.View;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static ObveDex.Mobile.App.MeasureDataTool;

namespace MelteRex.Droid
{
    /// <summary>
    /// Abstract class: a subclass must implement OnCheckConnect, and it gets pager behaviour only
    /// if it sets ViewPager to a pager whose adapter is a MeasurePagerAdapter.
    /// </summary>
    public abstract class BaseMeasureFragment : BaseFragment
    {
        protected const int ManualMeasureID = 128;
        /// <summary>
        /// This is the only ID this file puts into a ParcelableData; MeasureSetting_Click sends it
        /// to OnMeasureSettingClick.
        /// </summary>
        protected const int MeasureSettingID = 129;
        //-------------------------------------------------------
        protected ViewPager ViewPager { get; set; } = null;
        /// <summary>
        /// Both label views stay null until a subclass assigns them; ReinitializeTopView skips
        /// whichever one is still null.
        /// </summary>
        protected TextView PointNameView { get; set; } = null;
        protected TextView TitleMessageView { get; set; } = null;
        /// <summary>
        /// Write-only property. The new enabled state is queued to the UI thread, and a value set
        /// while Activity is null is dropped without notice.
        /// </summary>
        protected bool EnabledButtonMsr
        {
            set
            {
                if (Activity != null)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        SetViewEnabled(Resource.Id.btMainMSR, value);
                    });
                }
            }
        }
        /// <summary>
        /// Write-only, like EnabledButtonMsr: the caption is set on the UI thread, and nothing
        /// happens while the fragment is detached.
        /// </summary>
        protected string ButtonMsrCaption
        {
            set
            {
                if (Activity != null)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        SetButtonCaption(Resource.Id.btMainMSR, value);
                    });
                }

            }
        }
        //-------------------------------------------------------
        protected static List<BaseMeasurePage> ConvertListType<T>(List<T> listInput) where T : BaseMeasurePage
        {
            // The list is created only when the first element arrives, so an empty input list
            // returns null, not an empty list.
            List<BaseMeasurePage> listOutput = null;
            // Each element is upcast to BaseMeasurePage in its original order; a null listInput
            // throws here.
            foreach (T bData in listInput)
            {
                if (listOutput == null)
                {
                    listOutput = new List<BaseMeasurePage>();
                }
                listOutput.Add(bData);
            }
            return listOutput;
        }
        //-------------------------------------------------------
        protected bool ReinitializeTopView(BaseMeasureView instance)
        {
            // Returns false only when no instance is given; a label view that is still null counts
            // as success and is skipped.
            if (instance != null)
            {
                if (PointNameView != null)
                {
                    PointNameView.Text = instance.PointName.TextData;
                }
                if (TitleMessageView != null)
                {
                    TitleMessageView.Text = instance.TitleMessage.TextMain;
                }
                return true;
            }
            return false;
        }
        //-------------------------------------------------------
        protected bool ReinitializeViewPager(List<BaseMeasurePage> input)
        {
            // Returns false when input is null, the pager is null, or the adapter is not a
            // MeasurePagerAdapter.
            if (input != null && ViewPager != null)
            {
                List<BaseMeasurePage> lPages = ConvertListType(input);
                // The as-cast gives null for any other adapter type. The pager is then left
                // untouched and the method returns false.
                MeasurePagerAdapter adapter = ViewPager.Adapter as MeasurePagerAdapter;
                if (adapter != null)
                {
                    adapter.AddRange(lPages);
                    // Invalidate runs after AddRange, so the adapter refreshes only once the new
                    // pages are in.
                    adapter.Invalidate();
                    return true;
                }
            }
            return false;
        }
        //-------------------------------------------------------
        protected void InvalidateOptionsMenu()
        {
            // The menu data is rebuilt from the view model first, so the rebuilt menu uses the
            // current list.
            OptionMenuDatas = GetOptionMenuDatas(this.Instance.OptionMenuDatas);
            if (Activity != null)
            {
                Activity.InvalidateOptionsMenu();
            }
        }
        //-------------------------------------------------------
        protected void PointName_Click(object sender, EventArgs e)
        {
            // Nothing happens when the fragment's view model is not a BaseMeasureView.
            BaseMeasureView instance = Instance as BaseMeasureView;
            if (instance != null)
            {
                ViewString pointName = instance.PointName;
                bool haveNumber = false;
                // haveNumber is true only when the point name's data type is StackDataType.Number;
                // it is passed to the dialog with the stack list.
                if (pointName.DataType == StackDataType.Number)
                {
                    haveNumber = true;
                }
                bool isShowStack = pointName.IsShowStackList;
                CustomInputDialog input = new CustomInputDialog(Activity, pointName.StackList, haveNumber, isShowStack);
                if (input != null)
                {
                    input.Title = pointName.TextMain;
                    input.AcceptEmpty = pointName.AcceptEmpty;
                    // The current value's runtime type is passed to the dialog, so
                    // SelectItemData.Data must be non-null here, or GetType throws.
                    input.SetData(pointName.SelectItemData.Data, pointName.Min, pointName.Max, pointName.SelectItemData.Data.GetType(), pointName.UnitString, pointName.IsPassword);
                    // On OK the entered value and text go back into PointName, then the labels are
                    // redrawn. If any step throws, the exception is swallowed and Dismiss is
                    // skipped, so the dialog stays open.
                    input.ButtonOKClick += (senderAlert, args) =>
                    {
                        try
                        {
                            pointName.SetData(input.Data, input.Text);

                            ReinitializeTopView(instance);
                            input.Dismiss();
                        }
                        catch
                        {
                        }
                    };
                    input.Show();
                }
            }
        }
        //-------------------------------------------------------
        protected void MeasureSetting_Click(object sender, EventArgs e)
        {
            ParcelableData data = new ParcelableData();
            // Only the ID is filled in; the request reaches subclasses through the
            // OnMeasureSettingClick override.
            data.ID = MeasureSettingID;
            OnMeasureSettingClick(data);
        }
        //-------------------------------------------------------
        public override void OnStart()
        {
            try
            {
                // The base start runs first; the pager is filled only after it returns.
                base.OnStart();

                // The pager is refilled only when the instance is a BaseMeasureView.
                BaseMeasureView instance = Instance as BaseMeasureView;
                if (instance != null)
                {
                    ReinitializeViewPager(instance.MeasurePageList);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are shown through MesBox rather than passed up into the lifecycle
                // call.
                MesBox.ShowUnexpected(ex);
            }
        }
        //-------------------------------------------------------
        protected abstract Task<bool> OnCheckConnect();
        //-------------------------------------------------------
        protected virtual void OnButtonOKClicked(object sender, EventArgs e) { }
        /// <summary>
        /// Empty default hooks; a subclass overrides only the ones it reacts to.
        /// </summary>
        protected virtual void OnButtonMsrClick(object sender, EventArgs e) { }
        protected virtual void OnMeasureSettingClick(ParcelableData parcelableData) { }
        protected virtual void OnStartMeasureSetItem() { }
        //-------------------------------------------------------  
    }
}
