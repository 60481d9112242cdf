/*
 * Edits a road cross-section pole point held in GlobalData.XSecRoadData. The point ID arrives as
 * the parcelable extra and is pushed into the view when OnGetParcelableData runs. Starting shows
 * OK. Pressing it closes the fragment only when the view's DoWork reports success.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// 道路横断用の対空標編集のフラグメント
    /// </summary>
    public class SurveyXSectionRoadPoleEditFragment : BaseFragment
    {

        /// <summary>
        /// フラグメントが作られたときの実行させるもの
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <returns></returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
          return  new SurveyXSectionRoadDataEditPoleView(dataCenter, GlobalData.XSecRoadData);
        }

        ///<summary>
        /// パーセラブルデータの取り出し
        /// </summary>
        protected override void OnGetParcelableData()
        {
            try
            {
                ParcelableData = GetParcelableExtra();

                // Without parcelable data the ID falls back to 0. If the screen is opened with ID
                // 5, the view's EditPointID becomes 5.
                int editPointID = (ParcelableData != null) ? ParcelableData.ID : 0;
                SurveyXSectionRoadDataEditPoleView view = Instance as SurveyXSectionRoadDataEditPoleView;
                // If Instance is not this view type at this point, the ID is not stored anywhere.
                if (view != null)
                {
                    view.EditPointID = editPointID;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// フラグメントスタート処理
        /// </summary>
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

        /// <summary>
        /// OKボタンが押された時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                SurveyXSectionRoadDataEditPoleView view = Instance as SurveyXSectionRoadDataEditPoleView;
                if (view != null)
                {
                    // On false, FinishFragmentEx is skipped and the edit screen stays open.
                    if (view.DoWork())
                    {
                        FinishFragmentEx();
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
