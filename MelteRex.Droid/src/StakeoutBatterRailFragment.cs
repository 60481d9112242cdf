/*
 * Batter rail screens. The GNSS measuring fragment takes its view from BatterRailLogic. On OK it
 * copies the measured GNSS raw data into GlobalData.SelectData, sets the measured coordinate on
 * the view, and returns to BatterRailSelectTabFragment. The detail fragment shows three buttons:
 * OK (Survey) starts a TS or GNSS measuring fragment, Left (Stakeout) opens the stakeout point
 * selection, and Center (Record) logs the batter rail for the current XSection. List clicks choose
 * a result item and set its background color.
 */
using Android.OS;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class BatterRailStakeoutMeasureGNSSFragment : BaseStakeoutMeasureGNSSFragment
    {
        #region Protected methods │ Overridden from BaseFragment

        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.BatterRailLogic.GetBatterRailStakeoutMeasureGNSSView(
                dataCenter, GlobalData.GNSSControl);
        }

        protected override void OnButtonOKClicked(object sender, System.EventArgs e)
        {
            try
            {
                // The base handler runs before the measured data is copied and the page is left.
                base.OnButtonOKClicked(sender, e);

                var view = Instance as BatterRailStakeoutMeasureGNSSView;
                if (view != null)
                {
                    // The data is copied into the shared SelectData before the view sets its
                    // coordinate and the page returns to the select tabs.
                    GlobalData.SelectData.GNSSRawData.Copy(view.GNSSRawDataMeasured);
                    view.SetMeasuredCoordinate();
                    BackToFragmentEx(typeof(BatterRailSelectTabFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }

    public class BatterRailSelectDetailFragment : BaseFragment
    {
        #region Protected methods │ Overridden from BaseFragment

        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.BatterRailLogic.GetBatterRailSelectDetailView();
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;                        // 表示ボタン[OK]
                VisibleButtonLeft = true;                      // 表示ボタン[左]
                VisibleButtonCenter = true;

                ButtonOKCaption = AppResources.CommonCaption_Survey;
                ButtonLeftCaption = AppResources.CommonCaption_Stakeout;
                ButtonCenterCaption = AppResources.CommonCaption_Record;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnResume()
        {
            // 表示時処理
            try
            {
                base.OnResume();
                var view = Instance as BatterRailSelectDetailView;
                if (view != null)
                {
                    // CalcAll runs on every resume against the shared logic's current XSection, so
                    // results are recomputed each time the page comes back; Invalidate then
                    // redraws.
                    view.CalcAll(GlobalData.BatterRailLogic.XSection);
                    Invalidate();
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
                var item = CustomFragmentAdapter.GetItem(sender, e);
                var view = Instance as BatterRailSelectDetailView;
                if (item != null && view != null)
                {
                    // The clicked item becomes the current result and gets its background color.
                    // Invalidate and UpdateDisplay then show the change.
                    view.SetResultItem(item);
                    view.SetBackColor(item);
                    Invalidate();
                    UpdateDisplay();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override async void OnButtonOKClick(object sender, System.EventArgs e)
        {
            try
            {
                // StartFragmentMeaasureEx is given both a TS and a GNSS measuring fragment type.
                // Awaiting it inside the try keeps any exception it throws within this handler.
                await StartFragmentMeaasureEx(typeof(BatterRailMeasureTSFragment), typeof(BatterRailMeasureGNSSFragment), true, true);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonLeftClick(object sender, System.EventArgs e)
        {
            try
            {
                StartFragmentEx(typeof(BatterRailSelectStakeoutPtFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonCenterClick(object senter, System.EventArgs e)
        {
            try
            {
                var view = Instance as BatterRailSelectDetailView;
                if (view != null)
                {
                    // The record is made with the same XSection that CalcAll used on resume.
                    view.LogBatterRail(GlobalData.BatterRailLogic.XSection);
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
