/// <summary>
/// ファイルインポートエクスポート機能群 フィルタ属性設定ビュー
/// </summary>

using System;
using System.Collections.Generic;

using ObveDex.Mobile.App;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// フィルタ属性設定ビュークラス
    /// </summary>
    public class DataExchangeExportFilterAttributeView : BaseView
    {
        /// <summary>
        /// 使用状態を取得もしくは設定します。
        /// </summary>
        public ViewBool ViewFilter { get; private set; }

        /// <summary>
        /// タブ名称プロパティ
        /// </summary>
        public static string TabName
        {
            get
            {
                // The caption is static so it can be read without building a view, and it is the
                // same resource text as the attribute heading label that Initialize adds.
                return Resources.DataExchangeExport_Attribute;
            }
        }

        /// <summary>
        /// BMを使用するかを表すプロパティ
        /// </summary>
        public ViewBool ViewUseBM { get; private set; }

        /// <summary>
        /// CCを使用するかを表すプロパティ
        /// </summary>
        public ViewBool ViewUseCC { get; private set; }

        /// <summary>
        /// UDFを使用するかを表すプロパティ
        /// </summary>
        public ViewBool ViewUseUDF { get; private set; }

        /// <summary>
        /// CPを使用するかを表すプロパティ
        /// </summary>
        public ViewBool ViewUseCP { get; private set; }

        /// <summary>
        /// CP-GNSSを使用するかを表すプロパティ
        /// </summary>
        public ViewBool ViewUseCP_GNSS { get; private set; }

        /// <summary>
        /// EMを使用するかを表すプロパティ
        /// </summary>
        public ViewBool ViewUseEM { get; private set; }

        /// <summary>
        /// SSを使用するかを表すプロパティ
        /// </summary>
        public ViewBool ViewUseSS { get; private set; }

        /// <summary>
        /// SS-GNSSを使用するかを表すプロパティ
        /// </summary>
        public ViewBool ViewUseSS_GNSS { get; private set; }

        /// <summary>
        /// データセンタを取得もしくは設定するプロパティです。
        /// </summary>
        private DataCenter DataCenter { get; set; }

        /// <summary>
        /// エクスポートフィルタを取得もしくは設定するプロパティです。
        /// </summary>
        private DataExchangeParam.Export_Filter ExportFilter { get; set; }

        /// <summary>
        /// 初期化します。
        /// </summary>
        public static void InitializeFilter(ref DataExchangeParam.Export_Filter filter)
        {
            // 保存値からフィルタ属性を初期化
            DataExchangeExportFilterPrmIO prmIO = new DataExchangeExportFilterPrmIO();
            // A fresh DataExchangeExportFilterPrmIO is read on each call, so this picks up
            // whatever DoWork last wrote, or the class defaults if nothing was saved.
            prmIO.Read();

            // As in DoWork, Attribs is left null when the saved master switch is off.
            if (!prmIO.IsFilterAttribute)
            {
                filter.Attribs = null;
                return;
            }
            // A new Attrib is created each time, so any flags already on the filter are replaced
            // rather than merged.
            filter.Attribs = new DataExchangeParam.Export_Filter.Attrib();
            // These eight flags are the same eight that DoWork writes and OnInitialzeView loads; a
            // new attribute has to be added in all three places and in the Read and Write methods
            // of DataExchangeExportFilterPrmIO.
            filter.Attribs.IsBM     = prmIO.IsFilterAttribute_BM;
            filter.Attribs.IsCC     = prmIO.IsFilterAttribute_CC;
            filter.Attribs.IsUDF    = prmIO.IsFilterAttribute_UDF;
            filter.Attribs.IsCP     = prmIO.IsFilterAttribute_CP;
            filter.Attribs.IsCP_GNSS = prmIO.IsFilterAttribute_CP_GNSS;
            filter.Attribs.IsEM     = prmIO.IsFilterAttribute_EM;
            filter.Attribs.IsSS     = prmIO.IsFilterAttribute_SS;
            filter.Attribs.IsSS_GNSS = prmIO.IsFilterAttribute_SS_GNSS;
        }

        /// <summary>
        /// 初期化します。
        /// </summary>
        /// <param name="dataCenter"></param>
        public DataExchangeExportFilterAttributeView(DataCenter dataCenter, DataExchangeParam.Export_Filter filter)
        {
            DataCenter = dataCenter;
            ExportFilter = filter;
            // Initialize only builds the rows. Saved check states are loaded later by
            // OnInitialzeView, and ExportFilter is written only in DoWork.
            Initialize();
        }

        /// <summary>
        /// 初期化します。
        /// </summary>
        private void Initialize()
        {
            // ViewList holds the per-attribute rows, and ViewListTop holds the master switch and
            // the heading shown above them.
            ViewList = new List<BaseViewObject>();

            ViewListTopBackColor = System.Drawing.Color.Empty;

            ViewListTop = new List<BaseViewObject>();
            ViewTitle = Resources.DataExchangeExportTitle;
            LayoutType = LayoutType.Normal;

            ViewFilter = new ViewBool();
            ViewFilter.TextMain = Resources.DataExchangeExport_Filter;
            // The handler is attached before any Item is set, so changes that OnInitialzeView
            // makes to the master switch go through it.
            ViewFilter.SelectedChanged += ViewFilter_SelectedChanged;
            this.ViewListTop.Add(this.ViewFilter);

            // A small grey label row that acts only as a heading; it is not stored and has no
            // handler.
            ViewDetail labelAttribute = new ViewDetail();
            labelAttribute.TextMain = Resources.DataExchangeExport_Attribute;
            labelAttribute.ViewControlSize = ViewControlSize.Small;
            labelAttribute.BackColor = System.Drawing.Color.LightGray;
            this.ViewListTop.Add(labelAttribute);

            //// CPビュー設定
            ViewUseCP = new ViewBool();
            // [GNSS台帳]オプション有りの場合は、設計座標を選択する
            if (AppPackageTool.CheckPackage(AppPackage.GNSS_Ledger))
            {
                // With the GNSS_Ledger package, the CP row is labelled as design coordinates to
                // tell it apart from the CP-GNSS row shown next to it.
                ViewUseCP.TextMain = Resources.CommonCoordType_CP_DesignData;
            }
            else
            {
                ViewUseCP.TextMain = Resources.CommonCoordType_CP;
            }
            // Rows are added in the display order CP, CP-GNSS, BM, SS, SS-GNSS, CC, EM, UDF, which
            // differs from the order in which the flags are read and written.
            this.ViewList.Add(ViewUseCP);

            //// CP-GNSSビュー設定
            ViewUseCP_GNSS = new ViewBool();
            ViewUseCP_GNSS.TextMain = Resources.CommonCoordType_CP_GNSS;
            // [GNSS台帳]オプション有りの場合のみ表示する
            if (AppPackageTool.CheckPackage(AppPackage.GNSS_Ledger))
            {
                // Without the package the row is not shown, but the object still exists.
                // OnInitialzeView loads its saved value and DoWork writes that value back
                // unchanged, so the property is never null.
                this.ViewList.Add(ViewUseCP_GNSS);
            }

            //// BMビュー設定
            ViewUseBM = new ViewBool();
            ViewUseBM.TextMain = Resources.CommonCoordType_BM;
            this.ViewList.Add(ViewUseBM);

            //// SSビュー設定
            ViewUseSS = new ViewBool();
            // [TS形状観測]、かつ[GNSS基本観測]オプション有りの場合は、TSの観測を選択する
            if (AppPackageTool.CheckPackage(AppPackage.TSBasic) && AppPackageTool.CheckPackage(AppPackage.GNSSBasic))
            {
                // The TS label is used only when both TSBasic and GNSSBasic are present, which is
                // the same condition that shows the SS-GNSS row below.
                ViewUseSS.TextMain = Resources.CommonCoordType_SS_TS;
            }
            else
            {
                ViewUseSS.TextMain = Resources.CommonCoordType_SS;
            }
            this.ViewList.Add(ViewUseSS);

            //// SS-GNSSビュー設定
            ViewUseSS_GNSS = new ViewBool();
            ViewUseSS_GNSS.TextMain = Resources.CommonCoordType_SS_GNSS;
            // [TS形状観測]、かつ[GNSS基本観測]オプション有りの場合のみ表示する
            if (AppPackageTool.CheckPackage(AppPackage.TSBasic) && AppPackageTool.CheckPackage(AppPackage.GNSSBasic))
            {
                // As with CP-GNSS, a hidden SS-GNSS row still carries its saved value through
                // DoWork.
                this.ViewList.Add(ViewUseSS_GNSS);
            }

            //// CCビュー設定
            ViewUseCC = new ViewBool();
            ViewUseCC.TextMain = Resources.CommonCoordType_CC;
            this.ViewList.Add(ViewUseCC);

            //// EMビュー設定
            ViewUseEM = new ViewBool();
            ViewUseEM.TextMain = Resources.CommonCoordType_EM;
            this.ViewList.Add(ViewUseEM);

            //// UDFビュー設定
            ViewUseUDF = new ViewBool();
            ViewUseUDF.TextMain = Resources.CommonCoordType_UDF;
            this.ViewList.Add(ViewUseUDF);
        }

        /// <summary>
        /// フィルタ使用状態変更イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewFilter_SelectedChanged(object sender, EventArgs e)
        {
            // The as-cast with a null check makes the handler do nothing if it is raised by
            // anything other than a ViewBool.
            ViewBool viewBool = sender as ViewBool;
            if (viewBool != null)
            {
                bool isEnable = viewBool.Item;
                // With the master switch off, these rows are disabled but keep their check states.
                // DoWork ignores those states in that case.
                this.ViewUseBM.Enabled = this.ViewUseCC.Enabled = this.ViewUseUDF.Enabled = isEnable;
                this.ViewUseCP.Enabled = this.ViewUseEM.Enabled = this.ViewUseSS.Enabled = isEnable;
            }
        }

        /// <summary>
        /// ビュー初期化イベント処理
        /// </summary>
        public override void OnInitialzeView()
        {
            // エクスポートフィルタ属性を設定する
            DataExchangeExportFilterPrmIO prmIO = new DataExchangeExportFilterPrmIO();
            // Every row is filled from the saved values, or from the defaults if nothing was
            // saved, including the GNSS rows that may be hidden.
            prmIO.Read();
            this.ViewUseBM.Item = prmIO.IsFilterAttribute_BM;
            this.ViewUseCC.Item = prmIO.IsFilterAttribute_CC;
            this.ViewUseUDF.Item = prmIO.IsFilterAttribute_UDF;
            this.ViewUseCP.Item = prmIO.IsFilterAttribute_CP;
            this.ViewUseCP_GNSS.Item = prmIO.IsFilterAttribute_CP_GNSS;
            this.ViewUseEM.Item = prmIO.IsFilterAttribute_EM;
            this.ViewUseSS.Item = prmIO.IsFilterAttribute_SS;
            this.ViewUseSS_GNSS.Item = prmIO.IsFilterAttribute_SS_GNSS;
            // The master switch is set last, after the attribute rows, so any SelectedChanged it
            // raises sets the rows' Enabled state once their values are already in place.
            this.ViewFilter.Item = prmIO.IsFilterAttribute;
        }

        /// <summary>
        /// Applies the screen both to ExportFilter and to the saved settings, and always returns
        /// true.
        /// </summary>
        public bool DoWork()
        {
            // エクスポートフィルタ属性を設定する
            DataExchangeExportFilterPrmIO prmIO = new DataExchangeExportFilterPrmIO();
            // Read comes first so that when the master switch is off, the Write below stores the
            // previously saved per-attribute flags instead of the false values of a fresh
            // instance.
            prmIO.Read();
            if (this.ViewFilter.Item)
            {
                ExportFilter.Attribs = new DataExchangeParam.Export_Filter.Attrib();
                // Each chained assignment sets the export filter flag and the value to be saved
                // from the same check state.
                prmIO.IsFilterAttribute_BM = ExportFilter.Attribs.IsBM = this.ViewUseBM.Item;
                prmIO.IsFilterAttribute_CC = ExportFilter.Attribs.IsCC = this.ViewUseCC.Item;
                prmIO.IsFilterAttribute_UDF = ExportFilter.Attribs.IsUDF = this.ViewUseUDF.Item;
                prmIO.IsFilterAttribute_CP = ExportFilter.Attribs.IsCP = this.ViewUseCP.Item;
                prmIO.IsFilterAttribute_CP_GNSS = ExportFilter.Attribs.IsCP_GNSS = this.ViewUseCP_GNSS.Item;
                prmIO.IsFilterAttribute_EM = ExportFilter.Attribs.IsEM = this.ViewUseEM.Item;
                prmIO.IsFilterAttribute_SS = ExportFilter.Attribs.IsSS = this.ViewUseSS.Item;
                prmIO.IsFilterAttribute_SS_GNSS = ExportFilter.Attribs.IsSS_GNSS = this.ViewUseSS_GNSS.Item;
            }
            else
            {
                // This gives the same null Attribs that InitializeFilter produces when the saved
                // master switch is off.
                ExportFilter.Attribs = null;
            }
            // The master switch is saved in both branches, so the next OnInitialzeView or
            // InitializeFilter call sees the choice made here.
            prmIO.IsFilterAttribute = this.ViewFilter.Item;

            // Only the attribute group is written. The date/time and station values just read are
            // left untouched in storage.
            prmIO.Write(DataExchangeExportFilterPrmIO.Type.Attribute);

            // No step here reports failure, so callers always get true.
            return true;
        }
    }
}
