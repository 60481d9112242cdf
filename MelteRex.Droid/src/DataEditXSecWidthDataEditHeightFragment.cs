/*
 * An edit screen whose view is built over the measure points held by the survey cross-section edit
 * logic. The OK button is shown on start. Pressing it lets the view do its work and then finishes
 * with the parcel data this fragment holds, and errors go to MesBox.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// Xセクション幅支柱ポイント編集フラグメントクラス
    /// </summary>
    public class DataEditXSecWidthDataEditHeightFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The neighbouring pole editor takes its points from DataEditLogic, but this list
            // comes from SurveyXSectionEditLogic.
            return new DataEditXSecWidthDataEditHeightView(GlobalData.DataCenter, GlobalData.SurveyXSectionEditLogic.XSecManageData.XMeasurePnts);
        }

        /// <summary>
        /// フラグメントが開始されたことをアクティビティに通知したときのコールバック
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                this.VisibleButtonOK = true;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                var view = Instance as DataEditXSecWidthDataEditHeightView;
                if (view != null)
                {
                    view.DoWork();
                    // FinishEx runs only after DoWork returns, so an exception from DoWork leaves
                    // the screen open.
                    FinishEx(this.ParcelableData);
                }
            }
            catch (Exception e2)
            {
                MesBox.ShowUnexpected(e2);
            }
        }
    }
}
