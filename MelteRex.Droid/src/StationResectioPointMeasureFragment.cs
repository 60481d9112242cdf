/*
 * This screen measures one resection point, either adding a new entry or re-measuring an existing
 * one. The ParcelableData passed in picks the mode: when present, its Index names the entry to
 * edit, and when absent, the result is added. After a successful DoWork it goes back to
 * StationResectionPointTabFragment.
 */
using Android.Content;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class StationResectioPointMeasureFragment : BaseMeasureTSFragment
    {
        #region メソッド
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new StationResectionPointMeasureView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData, GlobalData.StationResectionPointLogicData);
        }
        /// <summary>
        /// 引き渡しデータを取得する
        /// </summary>
        protected override void OnGetParcelableData()
        {
            try
            {
                // A null result here puts the OK handler into add mode.
                this.ParcelableData = GetParcelableExtraEx();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                VisibleButtonOK = true;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion

        /// <summary>
        /// [OK]ボタン押しイベント
        /// </summary>
        protected override void OnButtonOKClicked(Object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);
                var view = Instance as StationResectionPointMeasureView;
                // A false DoWork skips both Edit and Add and keeps this screen open.
                if ((view != null) && (view.DoWork()))
                {
                    if (!(this.ParcelableData == null))
                    {
                        view.Edit(this.ParcelableData.Index);
                    }
                    else
                    {
                        view.Add();
                    }
                    // Goes back to the existing tab screen instead of starting a new one.
                    BackToFragment(typeof(StationResectionPointTabFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
