/*
 * GNSS ledger page of the export filter dialog. A new Export_FilterGNSSLedger is stored in
 * GlobalData each time the view is created. OK lets the view apply its work to that filter and
 * then closes with result ID 1025.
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
    /// エクスポートフィルター機能のダイアログを表す Fragment クラスを表します。
    /// </summary>
    public class DataExchangeExportFilterGNSSLedgerFragment : BaseFragment
    {
        /// <summary>
        /// インスタンスを作成します。
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <returns>作成されたインスタンス</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // Each creation replaces the global ledger filter with a new one, so choices from an
            // earlier dialog are not carried over.
            GlobalData.ExportFilterGNSSLedger = new DataExchangeParam.Export_FilterGNSSLedger();
            return new DataExchangeExportFilterGNSSLedgerView(dataCenter, GlobalData.ExportFilterGNSSLedger);
        }

        /// <summary>
        /// 開始時の処理を行います
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                this.VisibleButtonOK = true;
            }
            catch (System.Exception e)
            {
                MesBox.ShowUnexpected(e);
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
                DataExchangeExportFilterGNSSLedgerView view = Instance as DataExchangeExportFilterGNSSLedgerView;
                if (view != null)
                {
                    // The view's work runs before FinishEx, so it has been applied by the time the
                    // dialog returns; with no view the work is skipped and the dialog still
                    // closes.
                    view.DoWork();
                }

                var data = new ParcelableData();
                // 1025 differs from the 1024 sent by the date-time and station tabs, so this
                // result carries its own ID.
                data.ID = 1025;
                this.FinishEx(data);
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
