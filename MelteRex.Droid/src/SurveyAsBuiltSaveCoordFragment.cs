/*
 * Lets the user save the as-built measured point as a coordinate. The view is built over the
 * shared road-point logic. OnGetParcelableData then seeds it with the stakeout info kept in
 * StakeoutLogic, which the point selection screen fills before measuring starts. OK runs the base
 * handler and awaits the view's asynchronous DoWork. When DoWork returns true, the app goes back
 * to the page named by StakeoutLogic.BackPageType.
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
    public class SurveyAsBuiltSaveCoordFragment : BaseCoordInputFragment
    {
        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="dataCenter">基地局データ</param>
        /// <returns>画面情報</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new SurveyAsBuiltSaveCoordView(dataCenter, GlobalData.StakeoutRoadPointLogic);
        }

        /// <summary>
        /// Seeds the view with the stakeout info stored globally; an instance of another type is
        /// left without this initialisation.
        /// </summary>
        protected override void OnGetParcelableData()
        {
            try
            {
                SurveyAsBuiltSaveCoordView view = Instance as SurveyAsBuiltSaveCoordView;
               
                if (view != null)
                {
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
                VisibleButtonOK = true;
                // The record caption matches this tab's title in the as-built tab screen.
                ButtonOKCaption = AppResources.CommonCaption_Record;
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
                SurveyAsBuiltSaveCoordView view = Instance as SurveyAsBuiltSaveCoordView;
                 // DoWork is awaited inside the try, so a failure while saving is reported through
                 // MesBox instead of escaping the async void handler.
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
