/*
 * An edit screen for a cross-section pole point, built over the measure points of the data-edit
 * logic. The parcel data carries four values that are unpacked into the view: the edit index, the
 * previous point ID, the measure point index and the point name. OK closes the fragment only when
 * the view's work reports success. The close option ends the CAD cross-section measurement before
 * it finishes the module. Exceptions are shown through MesBox.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// Xセクション支柱ポイント編集フラグメントクラス
    /// </summary>
    public class DataEditXSecWidthDataEditPoleFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new DataEditXSecWidthDataEditPoleView(GlobalData.DataCenter, GlobalData.DataEditLogic.XSecEditData.XMeasurePnts);
        }

        /// <summary>
        /// パラーメータデータ取得
        /// </summary>
        protected override void OnGetParcelableData()
        {
            try
            {
                this.ParcelableData = GetParcelableExtra();
                // With no parcel data, each value has a default: -1 for the three indexes and an
                // empty string for the name.
                int editIndex = this.ParcelableData != null ? this.ParcelableData.Int : -1;
                int prevSelectedPointIndex = this.ParcelableData != null ? this.ParcelableData.ID : -1;
                // The measure point index travels in the Pressure field. It is converted to double
                // and then truncated toward zero as an int, so 2.9 would become 2.
                int selectXMeasurePntsIndex = this.ParcelableData != null ? (int)(double)this.ParcelableData.Pressure : -1;
                string pointName = this.ParcelableData != null ? this.ParcelableData.String : string.Empty;
                var view = Instance as DataEditXSecWidthDataEditPoleView;
                if (view != null)
                {
                    view.EditID = editIndex;
                    view.PrevPointID = prevSelectedPointIndex;
                    view.XMeasurePntsID = selectXMeasurePntsIndex;
                    view.PointName = pointName;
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

        /// <summary>
        /// OKボタン押下
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータ</param>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                var view = Instance as DataEditXSecWidthDataEditPoleView;
                // When DoWork returns false, the fragment stays open so the user can correct the
                // input.
                if (view != null && view.DoWork())
                {
                    // Unlike the point and height editors, this one calls FinishFragment and
                    // passes it no parcel data.
                    FinishFragment();
                }
            }
            catch (Exception e2)
            {
                MesBox.ShowUnexpected(e2);
            }
        }

        /// <summary>
        /// オプション＞閉じるを選択時の処理
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベントデータを格納するクラス</param>
        protected async override void OnOptionsItemAppCloseSelected(object sender, EventArgs e)
        {
            // Because the method is async void, a fault in the awaited EndXSection is caught here
            // instead of reaching the caller. A false result leaves the module running.
            try
            {
                //CAD計測終了処理
                if (await GlobalData.SurveyXSectionEditLogic.XSecData.EndXSection())
                {
                    //アプリケーション終了
                    FinishModule();
                }
            }
            catch (Exception e2)
            {
                MesBox.ShowUnexpected(e2);
            }
        }
    }
}
