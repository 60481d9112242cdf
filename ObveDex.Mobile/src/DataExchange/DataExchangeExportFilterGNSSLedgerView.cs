/*
 * Builds a settings screen of three on/off toggles that choose what GNSS baseline results to
 * export, placed in ViewListTop. OnInitialzeView loads the toggles from the saved
 * InportExportGNSSReportPrmIO parameters. DoWork copies them back into both those parameters and
 * the export filter passed to the constructor, then saves.
 */
using System.Collections.Generic;
using System.Drawing;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using Properties = ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.DataExchange
{
    public class DataExchangeExportFilterGNSSLedgerView : BaseView
    {
        private DataCenter DataCenter { get; set; }
        private DataExchangeParam.Export_FilterGNSSLedger ExportFilter { get; set; }

        public ViewBool ViewFilterSyuboKibo { get; private set; }
        public ViewBool ViewFilterCoordExchange { get; private set; }
        public ViewBool ViewFilterDiff { get; private set; }

        /// <summary>
        /// 初期化
        /// </summary>
        public DataExchangeExportFilterGNSSLedgerView(DataCenter dataCenter, DataExchangeParam.Export_FilterGNSSLedger filter)
        {
            DataCenter = dataCenter;
            ExportFilter = filter;
            // Must run in the constructor because OnInitialzeView and DoWork dereference the
            // toggles it creates.
            Initialize();
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewListTopBackColor = Color.Empty;
            ViewListTop = new List<BaseViewObject>();
            ViewTitle = Properties.Resources.DataExchangeExportGNSSTitle; //基線解析(GNSS)結果抽出条件の設定
            LayoutType = LayoutType.Normal;

            //作業地部分の上に表示させるため
            //本クラスのViewListTopに追加

            ViewFilterSyuboKibo = new ViewBool();
            ViewFilterSyuboKibo.TextMain = Properties.Resources.DataExchangeExportGNSS_SyuboKibo;
            ViewListTop.Add(ViewFilterSyuboKibo);

            ViewFilterCoordExchange = new ViewBool();
            ViewFilterCoordExchange.TextMain = Properties.Resources.DataExchangeExportGNSS_CoordExchange;
            ViewListTop.Add(ViewFilterCoordExchange);

            ViewFilterDiff = new ViewBool();
            ViewFilterDiff.TextMain = Properties.Resources.DataExchangeExportGNSS_Diff;
            ViewListTop.Add(ViewFilterDiff);
        }

        /// <summary>
        /// 画面初期表示
        /// </summary>
        public override void OnInitialzeView()
        {
            var tIO = new InportExportGNSSReportPrmIO();
            tIO.Read();

            ViewFilterCoordExchange.Item = tIO.IsCoordExchange;
            ViewFilterDiff.Item = tIO.IsDiff;
            ViewFilterSyuboKibo.Item = tIO.IsShuboKibo;
        }

        /// <summary>
        /// OKボタン押下時の処理
        /// </summary>
        public void DoWork()
        {
            //既存ファイルを読み出し、存在しなければ初期値読み込み
            //存在してしようした場合は、一部だけ読み込んで、残りは既存ファイルから読み込んで上書き
            //そうしないと、画面に表示しない部分のデータが初期化されてしまう。
            var tIO = new InportExportGNSSReportPrmIO();
            tIO.Read();

            // Chained assignment: each toggle value is stored in both the export filter and the
            // parameter object.
            tIO.IsCoordExchange = ExportFilter.IsCoordExchange = ViewFilterCoordExchange.Item;
            tIO.IsDiff = ExportFilter.IsDiff = ViewFilterDiff.Item;
            tIO.IsShuboKibo = ExportFilter.IsShuboKibo = ViewFilterSyuboKibo.Item;

            // Only the three flags were changed, so every other value read above is written back
            // as it was.
            tIO.Write();
        }
    }
}
