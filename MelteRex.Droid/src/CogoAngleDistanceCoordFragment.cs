/*
 * Two-step flow for computing a coordinate from angle and distance. CogoAngleDistanceCoordFragment
 * collects the reference position through its view. It wires the view's events in OnResume and
 * removes them in OnStop. Its OK runs DoWork and opens CogoAngleDistanceCoordOffsetPrmFragment.
 * That offset step works on the same CogoAngleDistanceLogic; on success it hands its CoordCalc to
 * CogoLogic as an AngleDistanceCoord result, records the first fragment as BackPageType, and opens
 * the shared result tabs.
 */
using Android.OS;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;
using static ObveDex.Mobile.App.CogoLogic;

namespace MelteRex.Droid
{
    public class CogoAngleDistanceCoordFragment : BaseReferencePositionFragment
    {
        #region Protected methods │ Overridden from BaseFragment

        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new CogoAngleDistanceCoordView(GlobalData.CogoAngleDistanceLogic);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;                        // 表示ボタン[OK]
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

                var view = Instance as CogoAngleDistanceCoordView;
                if (view != null)
                {
                    // SetEvent here pairs with UnSetEvent in OnStop, so the view's handlers are
                    // removed each time the page stops and attached again on the next resume.
                    view.SetEvent();
                    // Rebuilds the controls from the view's current state each time this page
                    // resumes.
                    ReinitializeControls(view);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnStop()
        {
            // 終了時処理
            try
            {
                base.OnStop();
                var view = Instance as CogoAngleDistanceCoordView;
                if (view != null)
                {
                    view.UnSetEvent();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            // [OK]ボタンをクリックした時
            try
            {
                // The base handler runs first. The view's DoWork then decides whether to move on;
                // a false result keeps this page open.
                base.OnButtonOKClick(sender, e);

                var view = Instance as CogoAngleDistanceCoordView;
                if (view != null && view.DoWork())
                {
                    StartFragmentEx(typeof(CogoAngleDistanceCoordOffsetPrmFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }

    public class CogoAngleDistanceCoordOffsetPrmFragment : BaseFragment
    {
        #region Protected methods │ Overridden from BaseFragment

        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new CogoAngleDistanceCoordOffsetPrmView(GlobalData.CogoAngleDistanceLogic);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;                        // 表示ボタン[OK]
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            // [OK]ボタンをクリックした時
            try
            {
                // As in the first step, a false DoWork leaves the user on the offset page with
                // nothing stored in CogoLogic.
                base.OnButtonOKClick(sender, e);

                var view = Instance as CogoAngleDistanceCoordOffsetPrmView;
                if (view != null && view.DoWork())
                {
                    // CoordCalc is handed to the shared CogoLogic tagged as AngleDistanceCoord,
                    // and BackPageType points at the reference position page. Both are set before
                    // StartFragmentEx opens CogoResultTabFragment.
                    GlobalData.CogoLogic.SetCoordCalc(view.CoordCalc, CogoType.AngleDistanceCoord);
                    GlobalData.CogoLogic.BackPageType = typeof(CogoAngleDistanceCoordFragment);
                    StartFragmentEx(typeof(CogoResultTabFragment));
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
