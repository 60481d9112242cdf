/*
 * Two screens take an angle-offset measurement in two steps, sharing state through
 * GlobalData.BasicMeasureOffsetLogic. On the first screen, OK copies the view's reading into
 * TSRawData1, empties the slope distance of GlobalData.SelectData.TSRawData and opens the second
 * screen. On resume, the second screen hands the shared logic to its view and enables only OK. Its
 * OK copies the second reading into TSRawData2 and asks the view for the offset raw data. It
 * stores that result in GlobalData.SelectData.TSRawData and routes to a coordinate or raw-data
 * save screen. The shared logic object is created by BasicMeasureSubMenuFragment before either
 * screen opens.
 */
using Android.Content;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class BasicMeasureAngleOffsetMeasureRefFragment : BaseMeasureTSFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new BasicMeasureAngleOffsetMeasureRefView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData);
        }

        /// <summary>
        /// [OK]ボタン押しイベント
        /// </summary>
        protected override void OnButtonOKClicked(Object sender, EventArgs e)
        {
            try
            {
                // The base handler runs before anything is stored; if it throws, the catch shows
                // the error and TSRawData1 is left as it was.
                base.OnButtonOKClicked(sender, e);
                var view = Instance as BasicMeasureAngleOffsetMeasureRefView;
                // When Instance is not this view type, the click does nothing beyond the base
                // handler.
                if (view != null)
                {
                    GlobalData.BasicMeasureOffsetLogic.TSRawData1.Copy(view.TSRawData);
                    //角度オフセットの補正直交XYは一定にしてください
                    GlobalData.SelectData.TSRawData.SetSlopeDistance(Distance.DataEmpty);
                    StartFragment(typeof(BasicMeasureAngleOffsetMeasureFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

    public class BasicMeasureAngleOffsetMeasureFragment : BaseMeasureTSFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new BasicMeasureAngleOffsetMeasureView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData);
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();
                var view = Instance as BasicMeasureAngleOffsetMeasureView;
                if (view != null)
                {
                    // Each resume enables OK and turns the measure button off.
                    EnabledButtonOK = true;
                    //角度オフセットの補正直交XYは一定にしてください
                    EnabledButtonMsr = false;

                    // By now the shared logic holds TSRawData1 from the reference screen.
                    view.SetMeasuredData(GlobalData.BasicMeasureOffsetLogic);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// [OK]ボタン押しイベント
        /// </summary>
        protected override void OnButtonOKClicked(Object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);
                var view = Instance as BasicMeasureAngleOffsetMeasureView;
                if (view != null)
                {
                    // TSRawData2 is stored on the same logic object before it is passed to
                    // CalcOffsetRawData.
                    GlobalData.BasicMeasureOffsetLogic.TSRawData2.Copy(view.TSRawData);
                    var tsRawData = view.CalcOffsetRawData(GlobalData.BasicMeasureOffsetLogic);
                    // A null result skips saving, navigation and ClearMsrData, so the measured
                    // data stays on screen.
                    if (tsRawData != null)
                    {
                        GlobalData.SelectData.TSRawData.Copy(tsRawData);
                        switch (view.RecordModule())
                        {
                            case SurveyBasicRecordFlow.NextPage.ModuleCoordinate: // 座標保存Fragment
                                var parcelableData = new ParcelableData();
                                // The coordinate save screen is always opened with Bool set to
                                // false from this flow.
                                parcelableData.Bool = false;
                                StartFragment(typeof(SurveyBasicSaveCoordDataFragment), parcelableData);
                                break;
                            case SurveyBasicRecordFlow.NextPage.ModuleRawData: // 観測データ保存Fragment
                                StartFragment(typeof(SurveyBasicSaveRawDataFragment));
                                break;

                            // Any other NextPage value opens no screen, but the measured data
                            // below is still cleared.
                            default:
                                break;
                        }
                        // Runs after StartFragment in both save branches.
                        view.ClearMsrData(false);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
