/*
 * Lists road cross-section definitions so the user can add one or pick one to survey. The view
 * comes from the shared data-edit logic. Starting the screen shows the OK button captioned Add,
 * which opens the section edit screen. Tapping an item loads that section into the list view,
 * clears the stored zoom range and replaces GlobalData.XSecRoadData with a new object seeded from
 * the chosen section. It then opens the road settings tabs, and the road measure and stakeout
 * screens build their views from that global object.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// 道路横断用の断面管理一覧フラグメント
    /// </summary>
    public class SurveyXSecRoadXSecManagerListFragment : DataEditXSecRoadXSecManagerListFragment
    {

        /// <summary>
        /// 作成する
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <returns></returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.DataEditLogic.GetDataEditXSecRoadXSecManagerListView();
        }

        /// <summary>
        /// 開始
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // The inherited list behavior is reused as is; here the OK button is only shown
                // and relabelled Add.
                VisibleButtonOK = true;
                ButtonOKCaption = AppResources.CommonCaption_Add;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// OKボタンクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                // No parcelable data is passed, so the edit screen is opened without an index or
                // ID from this list.
                StartFragmentEx(typeof(DataEditXSecRoadXSecManagerEditFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 横断アイテム クリック時
        /// </summary>
        /// <param name="data"></param>
        protected override void OnListView_ItemClickXSection(ParcelableData data)
        {
            try
            {
                var view = Instance as DataEditXSecRoadXSecManagerListView;

                // A negative index means no section is selected, so nothing is loaded or opened.
                int index = data.Index;
                if (index < 0)
                {
                    return;
                }

                if (view != null && index >= 0)
                {
                    // Loads the section for this index into the view, and the result is read back
                    // below through view.XSection.
                    view.GetXSecData(index);
                }

                GlobalData.ZoomRangeXSection = null;

                // A new object is built on every selection, so nothing from a previously chosen
                // section carries over into the screens that follow.
                GlobalData.XSecRoadData = new XSecRoadData(GlobalData.DataCenter);
                GlobalData.XSecRoadData.SetupUserXSection(view.XSection);

                StartFragmentEx(typeof(SurveyXSectionRoadSettingsTabFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
