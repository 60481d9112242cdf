/*
 * Walks the user through a cylinder offset measurement as a chain of fragments: a reference
 * measurement, then a slope distance page, then a first offset measurement, and sometimes a second
 * one. Each step copies its view's raw reading into a slot of the shared
 * GlobalData.BasicMeasureOffsetLogic (TSRawData1, TSRawData2, TSRawData3). The pages that compute
 * an offset pass the whole logic object to CalcOffsetAngle, so the slots filled by earlier pages
 * are available to it. The offset type stored in that logic chooses the view variant and whether a
 * second offset measurement follows. A finished result goes into GlobalData.SelectData.TSRawData,
 * and RecordModule picks the coordinate save page or the raw save page.
 */
using Android.OS;
using Android.Util;
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Communications;
using Android.Widget;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	/// <summary>
	/// First page of the chain; the view it builds is chosen by the offset type held in the shared
	/// offset logic.
	/// </summary>
	public class BasicMeasureCylinderOffsetMeasureRefFragment : BaseMeasureTSFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
            BasicMeasureOffsetLogic.OffsetType type = GlobalData.BasicMeasureOffsetLogic.BasicMeasureOffsetType;
            return new BasicMeasureCylinderOffsetMeasureRefView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData, type);
		}

		protected override void OnButtonOKClicked(object sender, EventArgs e)
		{
			try
			{
				// The base handler runs before the view's reading is copied out.
				base.OnButtonOKClicked(sender, e);

                BasicMeasureCylinderOffsetMeasureRefView currentView = Instance as BasicMeasureCylinderOffsetMeasureRefView;
                if (currentView != null)
                {
                    // Slot 1 of the shared logic holds the reference reading that later pages
                    // compute from.
                    GlobalData.BasicMeasureOffsetLogic.TSRawData1.Copy(currentView.TSRawData);
                    // The selected data's slope distance is set to empty before the slope distance
                    // page opens, so no distance from this reading is carried into it.
                    GlobalData.SelectData.TSRawData.SetSlopeDistance(Distance.DataEmpty);
                    StartFragmentEx(typeof(BasicMeasureCylinderSDFragment));
                }
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
    }

    /// <summary>
    /// Slope distance step between the reference measurement and the first offset measurement; its
    /// view works on the shared offset logic rather than on the instrument.
    /// </summary>
    public class BasicMeasureCylinderSDFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new BasicMeasureCylinderSDView(GlobalData.BasicMeasureOffsetLogic);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // This page has no measure button handling, so the OK button is made visible here
                // to let the user continue.
                VisibleButtonOK = true;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// The page only moves on when DoWork returns true; on false, or when the view is of
        /// another type, the user stays here.
        /// </summary>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                BasicMeasureCylinderSDView currentView = Instance as BasicMeasureCylinderSDView;
                if (currentView != null)
                {
                    if (currentView.DoWork() == true)
                    {
                        StartFragmentEx(typeof(BasicMeasureCylinderOffsetMeasure1Fragment));
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

    /// <summary>
    /// First offset measurement; it either finishes the flow or hands over to the second
    /// measurement, depending on the offset type.
    /// </summary>
    public class BasicMeasureCylinderOffsetMeasure1Fragment : BaseMeasureTSFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            BasicMeasureOffsetLogic.OffsetType type = GlobalData.BasicMeasureOffsetLogic.BasicMeasureOffsetType;
            return new BasicMeasureCylinderOffsetMeasure1View(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData, type);
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();
                // OK is enabled and the measure button is disabled whenever the page resumes.
                EnabledButtonOK = true;
                EnabledButtonMsr = false;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);

                BasicMeasureCylinderOffsetMeasure1View currentView = Instance as BasicMeasureCylinderOffsetMeasure1View;
                BasicMeasureOffsetLogic logic = GlobalData.BasicMeasureOffsetLogic;
                if (currentView != null)
                {
                    // The reading is stored in slot 2 before CalcOffsetAngle runs, because
                    // CalcOffsetAngle is given the whole logic object.
                    logic.TSRawData2.Copy(currentView.TSRawData);
                    
                    TSRawData result = currentView.CalcOffsetAngle(logic);
                    // A null result means nothing was computed: the page does not navigate and the
                    // view's data is not cleared.
                    if (result != null)
                    {
                        // Only the Cylinder_ReferencePoint_SD type needs a second measurement. In
                        // that case the result is not copied into SelectData here; the slope
                        // distance is emptied and the Measure2 page opens.
                        if(logic.BasicMeasureOffsetType == BasicMeasureOffsetLogic.OffsetType.Cylinder_ReferencePoint_SD)
                        {
                            GlobalData.SelectData.TSRawData.SetSlopeDistance(Distance.DataEmpty);
                            StartFragmentEx(typeof(BasicMeasureCylinderOffsetMeasure2Fragment));
                        }
                        else
                        {
                            GlobalData.SelectData.TSRawData.Copy(result);

                            // RecordModule decides the next page. Code opens the coordinate save
                            // page, Raw opens the raw save page, and any other value leaves the
                            // user on this page.
                            SurveyBasicRecordFlow.NextPage nextPage = currentView.RecordModule();
                            if (nextPage == SurveyBasicRecordFlow.NextPage.Code)
                            {
                                ParcelableData parcelable = new ParcelableData();
                                // Bool false tells SurveyBasicSaveCoordDataFragment to load the
                                // total-station raw data and, after saving, to return to
                                // SurveyBasicMeasureTSFragment.
                                parcelable.Bool = false;
                                StartFragmentEx(typeof(SurveyBasicSaveCoordDataFragment), parcelable);
                            }
                            else if (nextPage == SurveyBasicRecordFlow.NextPage.Raw)
                            {
                                StartFragmentEx(typeof(SurveyBasicSaveRawDataFragment));
                            }
                        }

                        // Runs after the navigation call in both branches, once the reading has
                        // been copied into the logic slot.
                        currentView.ClearMsrData(false);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

    /// <summary>
    /// Second offset measurement, used only for the Cylinder_ReferencePoint_SD type; its view does
    /// not take an offset type.
    /// </summary>
    public class BasicMeasureCylinderOffsetMeasure2Fragment : BaseMeasureTSFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new BasicMeasureCylinderOffsetMeasure2View(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData);
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();
                EnabledButtonOK = true;
                // Same button state as the first offset measurement page.
                EnabledButtonMsr = false;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);

                BasicMeasureCylinderOffsetMeasure2View currentView = Instance as BasicMeasureCylinderOffsetMeasure2View;
                BasicMeasureOffsetLogic logic = GlobalData.BasicMeasureOffsetLogic;
                if (currentView != null)
                {
                    // Slot 3 completes the set of readings before the final offset calculation.
                    logic.TSRawData3.Copy(currentView.TSRawData);
                    
                    TSRawData result = currentView.CalcOffsetAngle(logic);
                    if (result != null)
                    {
                        // From here the flow matches the else branch of the first offset page:
                        // store the result, record, pick the save page, and clear the view's
                        // measurement.
                        GlobalData.SelectData.TSRawData.Copy(result);

                        SurveyBasicRecordFlow.NextPage nextPage = currentView.RecordModule();
                        if (nextPage == SurveyBasicRecordFlow.NextPage.Code)
                        {
                            ParcelableData parcelable = new ParcelableData();
                            parcelable.Bool = false;
                            StartFragmentEx(typeof(SurveyBasicSaveCoordDataFragment), parcelable);
                        }
                        else if (nextPage == SurveyBasicRecordFlow.NextPage.Raw)
                        {
                            StartFragmentEx(typeof(SurveyBasicSaveRawDataFragment));
                        }

                        currentView.ClearMsrData(false);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

    /// <summary>
    /// Manual entry variant that stores the typed-in reading as the selected total-station data.
    /// </summary>
    public class BasicMeasureOffsetManualMeasureFragment : ManualMeasureFragment
    {
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                ManualMeasureView currentView = Instance as ManualMeasureView;
                if (currentView != null)
                {
                    // The return value of DoWork is not checked, so the copy and the navigation
                    // below always follow.
                    currentView.DoWork();

                    GlobalData.SelectData.TSRawData.Copy(currentView.TSRawData);
                    // The selected data's target height is overwritten with the fragment's
                    // TargetHeight after the copy, so the value copied from the view does not
                    // stay.
                    GlobalData.SelectData.TSRawData.SetTargetHeight(TargetHeight);
                    
                    // Opens the save-type menu, which picks a last or dummy station before the raw
                    // save page.
                    StartFragment(typeof(SurveyBasicMeasureSaveRawDataSaveTypeSubMenuFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
