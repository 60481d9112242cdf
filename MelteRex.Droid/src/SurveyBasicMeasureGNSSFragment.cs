/*
 * Drives the GNSS basic-survey measure screen. OnCreateInstance builds SurveyBasicMeasureGNSSView,
 * wires MeasureAndCheck to the record handler and MeasureAndRecord to a point-name reset, and
 * raises the application-wide PointNameUpdate flag. OnResume consumes that flag once, then
 * switches to the photo page. Recording copies the measured GNSS data and point name into
 * GlobalData.SelectData.GNSSRawData, then either completes the measurement directly or opens
 * SurveyBasicSaveCoordDataFragment; in both cases the name stack is written and the measurement is
 * cleared. When the BridgeType3 package check passes, each position update is also sent over USB
 * serial.
 */
using Android.Content;

using System;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace MelteRex.Droid
{
    public class SurveyBasicMeasureGNSSFragment : BaseMeasureGNSSFragment
    {
        #region override functions

        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            UsbSerial = GlobalData.UsbSerial;
            var view = new SurveyBasicMeasureGNSSView(dataCenter, GlobalData.GNSSControl);
            // MeasureAndCheck from the view takes the same path as OnButtonOKClicked below.
            view.MeasureAndCheck += new EventHandler(OnButtonOKClicked);
            view.MeasureAndRecord += new EventHandler(OnMeasureAndRecord);
            //need to check every time enter measure
            var app = Activity.Application as BaseApplication;
            // Raised on every creation, so the next OnResume resets the point name to its default
            // once.
            app.PointNameUpdate = true;
            return view;
        }

        protected override void OnMeasureSettingClick(ParcelableData parcelableData)
        {
            try
            {
                // Bool is forced to true on the caller's ParcelableData before the base class
                // handles the settings click.
                parcelableData.Bool = true;
                base.OnMeasureSettingClick(parcelableData);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        private void OnMeasureAndRecord(object sender, EventArgs e)
        {
            var view = Instance as SurveyBasicMeasureGNSSView;
            if (view != null)
            {
                view.SetDefualtMeasurePointName();

                // After the default name is set, the top view is rebuilt from this view.
                ReinitializeTopView(view);
            }
        }
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                VisibleButtonOK = true;
                // The OK button is shown and carries the Record caption on this screen.
                ButtonOKCaption = AppResources.CommonCaption_Record;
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
                var app = Activity.Application as BaseApplication;
                if (app.PointNameUpdate)//在別的頁面對點結束後需要更改pointname
                {
                    OnMeasureAndRecord(this, EventArgs.Empty);
                    // Cleared after one reset, so later resumes keep the current name until the
                    // flag is raised again.
                    app.PointNameUpdate = false;
                }

                var view = Instance as SurveyBasicMeasureGNSSView;
                if (view != null)
                {
                    // On each resume the pager jumps, without animation, to the page the view maps
                    // to the Photo page type.
                    int position = view.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.Photo);
                    ViewPager.SetCurrentItem(position, false);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion


        /// <summary>
        /// Taken from GlobalData in OnCreateInstance and used only for forwarding positions.
        /// </summary>
        private BaseUsbSerial UsbSerial { get; set; }
        protected override void OnPositionChanged(GNSSRawData gnssRawData)
        {
            try
            {
                base.OnPositionChanged(gnssRawData);

                // Positions are sent to the serial port only when the instance is a
                // SurveyBasicMeasureGNSSView and the BridgeType3 package check passes.
                var view = Instance as SurveyBasicMeasureGNSSView;
                if (view != null)
                    if (AppPackageTool.CheckPackage(AppPackage.BridgeType3))
                    {
                        view.SendSerialPort(UsbSerial, gnssRawData);
                    }//if

            }//try

            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }

        }//OnPositionChanged
        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);

                var instance = Instance as SurveyBasicMeasureGNSSView;
                // rawData is the selected record itself, a reference-type object, so Copy and
                // PointName below modify GlobalData directly.
                var rawData = GlobalData.SelectData.GNSSRawData;

                if (instance != null && rawData != null)
                {
                    //記錄測量值
                    rawData.Copy(instance.GNSSRawDataMeasured);
                    rawData.PointName = instance.PointName.Item;
                    // Direct completion requires AverageCount 0 and RecordType Data. With
                    // AverageCount 3, or any other record type, the save-coordinate page opens
                    // instead, with Bool true.
                    if (instance.TargetSetData.AverageCount == 0 &&
                        instance.TargetSetData.RecordType == TargetSetData.TargetRecordType.Data)
                    {
                        instance.OnMeasureCompletedFunc(rawData);
                    }
                    else
                    {
                        ParcelableData parcelableData = new ParcelableData();
                        parcelableData.Bool = true;
                        StartFragment(typeof(SurveyBasicSaveCoordDataFragment), parcelableData);
                    }

                    // Runs after either branch: the point name is pushed onto its stack and the
                    // view's measurement data is cleared.
                    instance.PointName.WriteStack();
                    instance.ClearMsrData(true);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnMeasureCompleted()
        {
            try
            {
                base.OnMeasureCompleted();

                // With the Data record type, OK is disabled once a measurement completes.
                if ((Instance as SurveyBasicMeasureGNSSView).TargetSetData.RecordType == TargetSetData.TargetRecordType.Data)
                {
                    EnabledButtonOK = false;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Empty body without a base call: nothing happens for this step on the GNSS screen.
        /// </summary>
        protected override void OnStartMeasureSetItem()
        {
        }//OnStartMeasureSetItem
    }//SurveyBasicMeasureGNSSFragment
}
