/*
 * Saves the road reference measurement as a coordinate. The view is built over the shared
 * road-point logic. OnGetParcelableData then seeds it with the stakeout info that the road
 * reference measuring screen stored in GlobalData.StakeoutLogic. OK runs the base handler and
 * awaits DoWork. On success it goes back to StakeoutLogic.BackPageType, which that measuring
 * screen set to its own type.
 */
using System;
using ObveDex.Mobile.Common;
using Android.OS;
using Android.Content.PM;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Support.V7.App;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    public class SurveyRoadRefSaveCoordFragment : BaseCoordInputFragment
    {
        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="dataCenter">基地局データ</param>
        /// <returns>画面情報</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new SurveyRoadRefSaveCoordView(dataCenter, GlobalData.StakeoutRoadPointLogic);
        }

        /// <summary>
        /// Initialises the view from the global stakeout info; an instance of another type is
        /// skipped.
        /// </summary>
        protected override void OnGetParcelableData()
        {
            try
            {
                SurveyRoadRefSaveCoordView view = Instance as SurveyRoadRefSaveCoordView;
              
                if (view != null)
                {
                    // The value is read from the global, so it is whatever StakeoutInfo the last
                    // measuring or selection screen stored.
                    view.Initialize(GlobalData.StakeoutLogic.StakeoutInfo);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// コントロールがユーザーに表示される直前に呼び出されます。
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // Only visibility is set, so the OK caption is not changed here, unlike on the
                // as-built save screen.
                VisibleButtonOK = true;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// OKボタン押下時の処理を行います。
        /// </summary>
        /// <param name="sender">イベント発生場所</param>
        /// <param name="e">イベント</param>
        protected async override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);
                SurveyRoadRefSaveCoordView view = Instance as SurveyRoadRefSaveCoordView;
                // Awaiting DoWork inside the try keeps a save failure inside the MesBox report
                // rather than the async void handler.
                if (view != null && await view.DoWork())
                {
                    BackToFragmentEx(GlobalData.StakeoutLogic.BackPageType);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
