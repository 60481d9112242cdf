/*
 * Shows the details of one road, identified by the horizontal ID that arrives in the launching
 * parcel. OnGetParcelableData reads the parcel and copies its ID into the view before the view
 * uses it.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    /// <summary>
    /// Fragment[RoadSelectDetailFragment] 道路選択追加初期設定詳細画面を制御するクラスです。
    /// </summary>
    public class RoadSelectDetailFragment : BaseFragment
    {
        /// <summary>
        /// [RoadSelectDetailView]の実装オブジェクトを生成します。
        /// </summary>
        /// <param name="dataCenter">[DataCenter]クラスの実装オブジェクト</param>
        /// <returns>生成した[RoadSelectDetailView]の実装オブジェクト</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The view is obtained from JobLogic; the dataCenter argument is not used.
            return GlobalData.JobLogic.GetRoadSelectDetailView();
        }

        /// <summary>
        /// [onCreate]以外で、[ParcelableData]の取得が必要な場合に処理を行います。<br/>
        /// [onResume]や[onStart]で実装します。
        /// </summary>
        protected override void OnGetParcelableData()
        {
            try
            {
                base.OnGetParcelableData();

                // The parcel comes from the extras this fragment was started with;
                // RoadSelectFragment's detail menu supplies it.
                this.ParcelableData = this.GetParcelableExtra();

                if (this.Instance is RoadSelectDetailView instance)
                {
                    // A missing parcel sets HorizontalID to 0. Otherwise the parcel's ID is used,
                    // which is the selected road's HorizontalID.
                    instance.HorizontalID = (this.ParcelableData != null) ? this.ParcelableData.ID : 0;
                }
            }
            catch (Exception ex)
            {
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
                return;
            }
        }
    }
}
