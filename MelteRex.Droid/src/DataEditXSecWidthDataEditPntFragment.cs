/*
 * An edit screen for one cross-section measure point. When parcel data arrives, it looks up the
 * record by index in the edit data's full list and gives that record's measure point to the view,
 * but only for line records. OK is shown on start, and pressing it runs the view's work and then
 * finishes, passing the same parcel data back. Exceptions are shown through MesBox.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// Xセクション測定ポイント編集フラグメントクラス
    /// </summary>
    public class DataEditXSecWidthDataEditPntFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.DataEditLogic.GetDataEditXSecWidthDataEditPntView();
        }

        /// <summary>
        /// パラーメータデータ取得
        /// </summary>
        protected override void OnGetParcelableData()
        {
            try
            {
                this.ParcelableData = GetParcelableExtra();
                // When no parcel data was received, the lookup falls back to index 0.
                int index = this.ParcelableData != null ? this.ParcelableData.Index : 0;
                var data = Util.Find(GlobalData.DataEditLogic.XSecEditData.ListAllData, index);
                var view = Instance as DataEditXSecWidthDataEditPntView;
                // A missing record, a record of any other AllDataType, or a different view type
                // leaves the view's XMeasurePnt as it was.
                if (data != null && data.AllDataType == AllDataType.Line && view != null)
                {
                    view.XMeasurePnt = data.XMeasurePnt;
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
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
                var view = Instance as DataEditXSecWidthDataEditPntView;
                if (view != null)
                {
                    view.DoWork();
                    // The parcel data received on entry is handed back unchanged, even when it is
                    // null.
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
