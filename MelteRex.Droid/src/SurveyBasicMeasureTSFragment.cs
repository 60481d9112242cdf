/*
 * Drives the total-station basic-survey measure screen. As on the GNSS screen, the view's
 * MeasureAndCheck and MeasureAndRecord events lead to the record handler and to a point-name
 * reset. The application's PointNameUpdate flag triggers that reset once on resume. Measurement is
 * marked suspended in OnPause and resumed in OnResume. Recording asks the view's RecordModule
 * which page comes next, copies the measured data and point name into
 * GlobalData.SelectData.TSRawData, and then opens the matching save fragment or completes
 * directly. The options menu offers station setup, recording and import, and finished distance
 * readings can be sent over USB serial when the BridgeType3 package check passes.
 */
using Android.Content;

using System;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace MelteRex.Droid
{
    public class SurveyBasicMeasureTSFragment : BaseMeasureTSFragment
    {
        #region override functions

        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            var view = new SurveyBasicMeasureView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData);
            view.MeasureAndCheck += new EventHandler(OnButtonOKClicked);
            view.MeasureAndRecord += new EventHandler(OnMeasureAndRecord);

            //need to check every time enter measure
            var app = Activity.Application as BaseApplication;
            // Raised on every creation; OnResume clears it after one point-name reset.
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
            var view = Instance as SurveyBasicMeasureView;
            if (view != null)
            {
                view.SetDefualtMeasurePointName();

                ReinitializeTopView(view);
            }
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // Only the caption changes here; unlike the GNSS fragment, OK visibility is left
                // to the base class.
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
                if (app.PointNameUpdate)
                {
                    OnMeasureAndRecord(this, EventArgs.Empty);
                    app.PointNameUpdate = false;
                }

                var view = Instance as SurveyBasicMeasureView;

                // The suspend flag is cleared after base.OnResume, which mirrors OnPause setting
                // it before base.OnPause.
                if (view != null)
                    view.IsMeasureSuspend = false;

            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnPause()
        {
            var view = Instance as SurveyBasicMeasureView;
            // Measurement is marked suspended while the fragment is paused.
            if (view != null)
                view.IsMeasureSuspend = true;

            base.OnPause();
        }

        /// <summary>
        /// async void: nothing awaits this handler, so the local catch is what handles exceptions
        /// raised after the await.
        /// </summary>
        protected override async void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);

                var instance = Instance as SurveyBasicMeasureView;
                if (instance != null)
                {
                    // RecordModule picks the follow-up page. The measured data and point name are
                    // then copied into GlobalData for every result, including None.
                    var next = await instance.RecordModule();
                    // 記錄測量值
                    GlobalData.SelectData.TSRawData.Copy(instance.TSRawDataMeasured);
                    GlobalData.SelectData.TSRawData.PointName = instance.PointName.Item;

                    switch (next)
                    {
                        // None and ManualMeasure return early, so the point-name stack is not
                        // written and the measurement is not cleared.
                        case SurveyBasicRecordFlow.NextPage.None:
                        case SurveyBasicRecordFlow.NextPage.ManualMeasure:
                            {
                                //結束
                                return;
                            }
                        case SurveyBasicRecordFlow.NextPage.RecordType:
                            {
                                StartFragment(typeof(SurveyBasicSaveRawDataFragment));
                            }
                            break;
                        case SurveyBasicRecordFlow.NextPage.DataSaveMethods:
                            {
                                StartFragment(typeof(SurveyBasicMeasureSaveRawDataSaveTypeSubMenuFragment));
                            }
                            break;
                        case SurveyBasicRecordFlow.NextPage.UseSaveData:
                            {
                                // AverageCount 0 with RecordType Data completes at once; otherwise
                                // the save-coordinate page opens with Bool false, whereas the GNSS
                                // screen passes true.
                                if (instance.TargetSetData.AverageCount == 0 &&
                                    instance.TargetSetData.RecordType == TargetSetData.TargetRecordType.Data)
                                {
                                    instance.OnMeasureCompletedFunc(GlobalData.SelectData.TSRawData);
                                }
                                else
                                {
                                    ParcelableData parcelableData = new ParcelableData();
                                    parcelableData.Bool = false;
                                    StartFragment(typeof(SurveyBasicSaveCoordDataFragment), parcelableData);
                                }

                            }
                            break;
                    }

                    // Reached after RecordType, DataSaveMethods and UseSaveData, and also for any
                    // other value, since the switch has no default.
                    instance.PointName.WriteStack();
                    instance.ClearMsrData(true);

                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnEdmDataReceived(object sender, MsrDistEventArgs e)
        {
            try
            {
                base.OnEdmDataReceived(sender, e);

                var view = Instance as SurveyBasicMeasureView;
                // Forwarding needs a SurveyBasicMeasureView, the BridgeType3 package and a Done
                // event; the data sent is GlobalData.SelectData.TSRawData, not the event
                // arguments.
                if (view != null)
                    if (AppPackageTool.CheckPackage(AppPackage.BridgeType3))
                        if (e.EventType == MsrDistEventType.Done)
                        {
                            var usbSerial = GlobalData.UsbSerial;
                            var TSRawData = GlobalData.SelectData.TSRawData;
                            view.SendSerialPort(usbSerial, TSRawData);
                        }//if

            }//try

            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }

        }//OnEdmDataReceived

        protected override void OnStartMeasureSetItem()
        {
            // Measure items are flagged editable before the item-set tab opens.
            GlobalData.IsMeasureEditable = true;
            StartFragment(typeof(MeasureItemSetTabFragment));
        }//OnStartMeasureSetItem

        protected override async void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);

                // Only a starting value: GetMenuItem receives it by ref, and the switch runs only
                // when that call returns true and the view is a SurveyBasicMeasureView.
                var optionMenuItem = BaseMeasureTSView.OptionMenuItem.LocalStationSetUp;

                var tsViewUseSide = Instance as SurveyBasicMeasureView;
                if (SelectItemData.GetMenuItem(sender, ref optionMenuItem) && tsViewUseSide != null)
                    switch (optionMenuItem)
                    {
                        case BaseMeasureTSView.OptionMenuItem.LocalStationSetUp:
                            {
                                // Station setup opens only when OnCheckConnect resolves to true.
                                if (await OnCheckConnect())
                                    StartFragment(typeof(SetupHorizontalAngleFragment));
                            }
                            break;
                        case BaseMeasureTSView.OptionMenuItem.Record:
                            {
                                // The menu maps RecordModule results differently from OK:
                                // UseSaveData and RecordType both open
                                // BasicMeasureSubMenuFragment, DataSaveMethods goes to
                                // BasicMeasureLocalStationSetup, and the rest do nothing. No
                                // measured data is copied into GlobalData on this path.
                                var recordType = await tsViewUseSide.RecordModule();

                                switch (recordType)
                                {
                                    case SurveyBasicRecordFlow.NextPage.UseSaveData:
                                        StartFragment(typeof(BasicMeasureSubMenuFragment));
                                        break;
                                    case SurveyBasicRecordFlow.NextPage.RecordType:
                                        StartFragment(typeof(BasicMeasureSubMenuFragment));
                                        break;
                                    case SurveyBasicRecordFlow.NextPage.DataSaveMethods:
                                        BasicMeasureLocalStationSetup();
                                        break;
                                    case SurveyBasicRecordFlow.NextPage.ManualMeasure:
                                    case SurveyBasicRecordFlow.NextPage.None:
                                    default:
                                        break;
                                }//switch
                            }
                            break;
                        case BaseMeasureTSView.OptionMenuItem.Import:
                            StartFragment(typeof(SerialSelectFragment));
                            break;
                    }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Chooses between manual offset measurement and the save-type submenu, based on the
        /// CommWay read from DebugPrmIO.
        /// </summary>
        private void BasicMeasureLocalStationSetup()
        {
            DebugPrmIO debugPrmIO = new DebugPrmIO();
            debugPrmIO.Read();
            if (debugPrmIO.CommWay == DebugWay.Manual)
            {
                StartFragment(typeof(BasicMeasureOffsetManualMeasureFragment));
            }
            else
            {
                // Only this non-manual path copies the view's TSRawData into the selected record
                // before the submenu opens.
                var view = Instance as SurveyBasicMeasureView;
                GlobalData.SelectData.TSRawData.Copy(view.TSRawData);
                StartFragment(typeof(SurveyBasicMeasureSaveRawDataSaveTypeSubMenuFragment));

            }
        }

        #endregion

    }//SurveyBasicMeasureTSFragment
}
