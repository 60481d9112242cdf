/*
 * Station tab of the export filter dialog, built like the date-time tab. Its view edits
 * GlobalData.ExportFilter, taps toggle row checks, OnDoWork passes the work through to the view,
 * and OK closes the dialog with result ID 1024.
 */
using MelteRex.Droid;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DataExchange;

// ------------------------
// エクスポートではフィルター設定を行います
// ------------------------
namespace MelteRex.Droid
{
    /// <summary>
    /// エクスポートフィルター機能のダイアログ（測点）を表す Fragment クラスを表します。
    /// </summary>
    public class DataExchangeExportFilterStationFragment : BaseInitSettFragment
    {
        /// <summary>
        /// Listビューの親となる View インスタンスを作成します
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <returns>作成されたインスタンス</returns>
        protected override BaseView OnCreateInstance(ObveDex.Mobile.App.DataCenter dataCenter)
        {
            // The view works on GlobalData.ExportFilter, the same object the date-time tab's view
            // is given and the tab host initialises.
            return new DataExchangeExportFilterStationView(dataCenter, GlobalData.ExportFilter);
        }

        /// <summary>
        /// 開始時の処理を行います
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // Only the OK button is made visible here; the rows come from the view.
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
                ViewObject viewObj = CustomFragmentAdapter.GetItem(sender, e) as ViewObject;
                var instance = Instance as DataExchangeExportFilterStationView;
                // The row's check is toggled and the screen redrawn only when both the item and
                // the view are present.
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
                var data = new ParcelableData();
                // Same result ID as the date-time tab, so OK from either tab ends the dialog the
                // same way.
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
            try
            {
                // The view's DoWork runs only when the view has the expected type; otherwise
                // nothing happens.
                DataExchangeExportFilterStationView instance = Instance as DataExchangeExportFilterStationView;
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
