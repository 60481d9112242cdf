/*
 * Date-and-time tab of the export filter dialog. Its view edits the shared
 * GlobalData.ExportFilter, which the tab host creates and initialises. Tapping a row toggles its
 * check, OnDoWork passes the work through to the view, and OK closes the dialog with result ID
 * 1024.
 */
using MelteRex.Droid;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DataExchange;

// ------------------------
// エクスポートではフィルター設定を行います
// ------------------------
namespace MelteRex.Droid
{
    /// <summary>
    /// エクスポートフィルター機能のダイアログ（日時）を表す Fragment クラスを表します。
    /// </summary>
    public class DataExchangeExportFilterDateTimeFragment : BaseInitSettFragment
    {
        /// <summary>
        /// Listビューの親となる View インスタンスを作成します
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <returns>作成されたインスタンス</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The view is given GlobalData.ExportFilter, the same object the station tab's view
            // receives, so both tabs edit one filter.
            return new DataExchangeExportFilterDateTimeView(dataCenter, GlobalData.ExportFilter);
        }

        /// <summary>
        /// 開始時の処理を行います
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // Only the OK button is made visible here; the view itself supplies the rows.
                this.VisibleButtonOK = true;
            }
            catch (System.Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// Listビューのアイテムのクリック時の処理を行います
        /// </summary>
        /// <param name="sender">このメソッドを呼び出したオブジェクト</param>
        /// <param name="e">イベント発生時の状態を格納しているクラス</param>
        protected override void OnListView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // A tap toggles the row's check state and redraws. It is ignored when the item or
                // the view is missing.
                ViewObject viewObj = CustomFragmentAdapter.GetItem(sender, e) as ViewObject;
                var instance = Instance as DataExchangeExportFilterDateTimeView;
                if (viewObj != null && instance != null)
                {
                    instance.ChangeCheckedState(viewObj);
                    this.ReinitializeControls(this.Instance);
                    this.UpdateDisplay();
                }
                return;
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// OK ボタンのクリック時に発生します。
        /// </summary>
        /// <param name="sender">このメソッドを呼び出したオブジェクト</param>
        /// <param name="e">イベント発生時の状態を格納しているクラス</param>
        protected override void OnButtonOKClick(object sender, System.EventArgs e)
        {
            try
            {
                // The ID 1024 is the same result value the station tab sends, so OK on either tab
                // closes the dialog with the same result.
                var data = new ParcelableData();
                data.ID = 1024;
                this.FinishEx(data);
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// View の処理を実行します。
        /// </summary>
        public override void OnDoWork()
        {
            // The call goes on to the view's DoWork only when the view has the expected type;
            // otherwise it does nothing.
            try
            {
                DataExchangeExportFilterDateTimeView instance = Instance as DataExchangeExportFilterDateTimeView;
                if (instance != null)
                {
                    instance.DoWork();
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
