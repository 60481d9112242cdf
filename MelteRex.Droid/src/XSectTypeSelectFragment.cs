/*
 * Lets the user pick one cross-section type when a road has several. The chosen type is written
 * into JobLogic.RoadSelectView, and that view's DoWork runs under a progress dialog before the
 * module finishes.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using ObveDex.Mobile.DBManager;
using Android.Widget;

namespace MelteRex.Droid
{
    /// <summary>
    /// Opened by RoadSelectFragment when the selected road lists more than one cross-section type.
    /// </summary>
    public class XSectTypeSelectFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.JobLogic.GetXSectTypeSelectView(); ;
        }

        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var  ite = CustomFragmentAdapter.GetItem(sender, e) as XSectTypeSelectView.View_XSectType;
                // The picked type is written into the view held by JobLogic, not this fragment's
                // Instance. A row that is not a View_XSectType leaves the variable null, and the
                // exception is caught and shown.
                GlobalData.JobLogic.RoadSelectView.ViewXSectType.Item = ite.Item;
                Progress = new CustomProgressDialog(this.Activity);
                Progress.Message = RoadSelectView.RoadManagerMessage_Progress;
                // The work runs as the dialog's callback. The message is the same one
                // RoadSelectFragment shows.
                Progress.Show(this.DoWork);
            }
            catch (Exception ex)
            {
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
            }
        }

        private void DoWork()
        {
            try
            {
                // The dialog is dismissed on both success and failure. FinishModule runs only when
                // DoWork completes.
                GlobalData.JobLogic.RoadSelectView.DoWork();
                Progress.Dismiss();
                this.FinishModule();
            }
            catch (Exception ex)
            {
                Progress.Dismiss();
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
                return;
            }
        }
    }
}
