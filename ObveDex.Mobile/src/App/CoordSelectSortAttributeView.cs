/*
 * Builds a settings screen of one checkbox per point type, plus a stakeout-list selector, that
 * decides which point types a coordinate search includes. The constructor creates every view and
 * registers only those the installed packages allow, so some views exist without being shown.
 * OnInitialzeView reads the saved SortItemData for SearchPointType and copies it into the views.
 * WriteParameter copies the views back and saves under the same SearchPointType, so
 * OnInitialzeView must run first. When a GNSS row is not listed, its stored value mirrors the
 * matching non-GNSS row in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 座標管理(検索対象)アクセサ
    /// </summary>
    public class CoordSelectSortAttributeView : BaseView
    {
        #region constructor

        /// <summary>
        /// Kept private so the screen cannot be created without a DataCenter.
        /// </summary>
        private CoordSelectSortAttributeView() { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CoordSelectSortAttributeView(DataCenter dataCenter)
        {
            // Initialize only reads package flags and resources, so it can run before DataCenter
            // is stored.
            Initialize(dataCenter);
            DataCenter = dataCenter;
        }

        /// <summary>
        /// 初期化完了処理
        /// </summary>
        private void Initialize(DataCenter dataCenter)
        {
            // ビュー・リストの作成
            ViewList = new List<BaseViewObject>();

            // ビューのタイプ
            LayoutType = LayoutType.Setting;

            // ---既知点---
            ViewUseCP = new ViewBool();
            // Only the label of the known-point row depends on the GNSS_Ledger package; the row is
            // always listed.
            if (AppPackageTool.CheckPackage(AppPackage.GNSS_Ledger))
            {
                ViewUseCP.TextMain = Properties.Resources.CommonCoordType_CP_DesignData;
            }
            else
            {
                ViewUseCP.TextMain = Properties.Resources.CommonCoordType_CP;
            }
            // ビュー・リストに登録
            ViewList.Add(ViewUseCP);

            // ---既知点(GNSS)---
            ViewUseCP_GNSS = new ViewBool();
            // The GNSS known-point view is always created, because SetSortItem and WriteParameter
            // touch it, but it is listed only with GNSS_Ledger.
            ViewUseCP_GNSS.TextMain = Properties.Resources.CommonCoordType_CP_GNSS;
            // ビュー・リストに登録
            if (AppPackageTool.CheckPackage(AppPackage.GNSS_Ledger))
            {
                ViewList.Add(ViewUseCP_GNSS);
            }

            // ---BM(水準点)---
            ViewUseBM = new ViewBool();
            ViewUseBM.TextMain = Properties.Resources.CommonCoordType_BM;
            // ビュー・リストに登録
            ViewList.Add(ViewUseBM);

            // ---基準点---
            ViewUseSS = new ViewBool();
            // The reference-point label and the separate GNSS reference-point row both need
            // TSBasic and GNSSBasic installed together.
            if (AppPackageTool.CheckPackage(AppPackage.TSBasic) && AppPackageTool.CheckPackage(AppPackage.GNSSBasic))
            {
                ViewUseSS.TextMain = Properties.Resources.CommonCoordType_SS_TS;
            }
            else
            {
                ViewUseSS.TextMain = Properties.Resources.CommonCoordType_SS;
            }
            // ビュー・リストに登録
            ViewList.Add(ViewUseSS);

            // ---基準点(GNSS)---
            ViewUseSS_GNSS = new ViewBool();
            ViewUseSS_GNSS.TextMain = Properties.Resources.CommonCoordType_SS_GNSS;
            // ビュー・リストに登録
            if (AppPackageTool.CheckPackage(AppPackage.TSBasic) && AppPackageTool.CheckPackage(AppPackage.GNSSBasic))
            {
                ViewList.Add(ViewUseSS_GNSS);
            }

            // ---CC(中央線点)---
            ViewUseCC = new ViewBool();
            ViewUseCC.TextMain = Properties.Resources.CommonCoordType_CC;
            // ビュー・リストに登録
            ViewList.Add(ViewUseCC);

            // ---EM(辺線点)---
            ViewUseEM = new ViewBool();
            ViewUseEM.TextMain = Properties.Resources.CommonCoordType_EM;
            // ビュー・リストに登録
            ViewList.Add(ViewUseEM);

            // ---UDF(放樣点)---
            ViewUseUDF = new ViewBool();
            ViewUseUDF.TextMain = Properties.Resources.CommonCoordType_UDF;
            // ビュー・リストに登録
            ViewList.Add(ViewUseUDF);

            //--- ユーザー指定データのリストを使用する
            ViewUseStakeoutType = new View_UserStakeoutType();
            ViewUseStakeoutType.TextMain = Properties.Resources.CommonCoordType_StakeoutList;
            // The stakeout selector starts hidden. SetSortItem shows it only when
            // VisibleUseStakeoutType is true, so that flag must be set before OnInitialzeView.
            ViewUseStakeoutType.Visible = false;
            // ビュー・リストに登録
            ViewList.Add(ViewUseStakeoutType);
        }
        #endregion

        #region property

        /// <summary>
        /// プロジェクトデータ
        /// </summary>
        private SortItemData SortItem { get; set; }
        /// <summary>
        /// Held only so DoWork can pass it to CoordSelectSortTypeView.
        /// </summary>
        private DataCenter DataCenter { get; set; }
        #region "BM(水準点)使用可否"
        /// <summary>
        /// BM(水準点)使用可否
        /// </summary>
        public ViewBool ViewUseBM { get; private set; }
        #endregion

        #region "CC(中央線点)使用可否"
        /// <summary>
        /// CC(中央線点)使用可否
        /// </summary>
        public ViewBool ViewUseCC { get; private set; }
        #endregion

        #region "UDF(放樣点)使用可否"
        /// <summary>
        /// UDF(放樣点)使用可否
        /// </summary>
        public ViewBool ViewUseUDF { get; private set; }
        #endregion

        #region "既知点使用可否"
        /// <summary>
        /// 既知点使用可否
        /// </summary>
        public ViewBool ViewUseCP { get; private set; }
        #endregion

        #region "既知点使用可否(GNSS)"
        /// <summary>
        /// 既知点使用可否(GNSS)
        /// </summary>
        public ViewBool ViewUseCP_GNSS { get; private set; }
        #endregion

        #region "EM(辺線点)使用可否"
        /// <summary>
        /// EM(辺線点)使用可否
        /// </summary>
        public ViewBool ViewUseEM { get; private set; }
        #endregion

        #region "基準点使用可否"
        /// <summary>
        /// 基準点使用可否
        /// </summary>
        public ViewBool ViewUseSS { get; private set; }
        #endregion

        #region "基準点使用可否(GNSS)"
        /// <summary>
        /// 基準点使用可否(GNSS)
        /// </summary>
        public ViewBool ViewUseSS_GNSS { get; private set; }
        #endregion

        #region "ユーザー指定データのリストを使用する"
        /// <summary>
        /// ユーザー指定データのリストを使用する
        /// </summary>
        public View_UserStakeoutType ViewUseStakeoutType { get; private set; }



        #endregion

        /// <summary>
        /// 検索タイプ
        /// </summary>
        public CoordSelectModule.Type SearchPointType { get; set; }

        /// <summary>
        /// 放樣点使用可否
        /// </summary>
        public bool VisibleUseStakeoutType { get; set; }
        /// <summary>
        /// タブの名前
        /// </summary>
        public static string TabName
        {
            // Static, so the tab label can be read without building the screen.
            get { return Properties.Resources.DataOperationSortTab_Attribute; }
        }
        #endregion

        #region implements of abstraction

        /// <summary>
        /// ビュー初期設定処理
        /// </summary>
        public override void OnInitialzeView()
        {
            // A fresh SortItemData is made on each initialisation. WriteParameter writes into this
            // same object, so calling WriteParameter earlier would hit a null reference.
            SortItem = new SortItemData();

            // Settings are read per search type, so each SearchPointType keeps its own set of
            // choices.
            SortItem.ReadSortAttribute(SearchPointType);

            SetSortItem(SortItem);
        }

        /// <summary>
        /// 検索フィルター項目の設定
        /// </summary>
        /// <param name="sortItem"></param>
        private void SetSortItem(SortItemData sortItem)
        {
            // With no sort data, every view keeps the state Initialize gave it.
            if (sortItem != null)
            {
                // ---BM(水準点)---
                ViewUseBM.Item = sortItem.UseBM;
                ViewUseBM.Enabled = sortItem.EnableBM;

                // ---CC(中央線点)---
                ViewUseCC.Item = sortItem.UseCC;
                ViewUseCC.Enabled = sortItem.EnableCC;

                // ---既知点---
                if (AppPackageTool.CheckPackage(AppPackage.GNSS_Ledger))
                {
                    // With GNSS_Ledger, the known-point row and the GNSS known-point row carry
                    // independent values and enabled states.
                    ViewUseCP.Item = sortItem.UseCP;
                    ViewUseCP.Enabled = sortItem.EnableCP;

                    // ---既知点(GNSS)---
                    ViewUseCP_GNSS.Item = sortItem.UseCP_GNSS;
                    ViewUseCP_GNSS.Enabled = sortItem.EnableCP_GNSS;
                }
                else
                {
                    // Without the package, the hidden GNSS row is loaded with the plain
                    // known-point value, so both views agree.
                    ViewUseCP.Item = sortItem.UseCP;
                    ViewUseCP.Enabled = sortItem.EnableCP;

                    // ---既知点(GNSS)---
                    ViewUseCP_GNSS.Item = sortItem.UseCP;
                    ViewUseCP_GNSS.Enabled = sortItem.EnableCP;
                }
                // ---EM(辺線点)---
                ViewUseEM.Item = sortItem.UseEM;
                ViewUseEM.Enabled = sortItem.EnableEM;

                // ---基準点---              
                if (AppPackageTool.CheckPackage(AppPackage.TSBasic) && AppPackageTool.CheckPackage(AppPackage.GNSSBasic))
                {
                    // With both TS and GNSS base packages, the two reference-point rows are
                    // independent.
                    ViewUseSS.Item = sortItem.UseSS;
                    ViewUseSS.Enabled = sortItem.EnableSS;

                    // ---基準点(GNSS)---
                    ViewUseSS_GNSS.Item = sortItem.UseSS_GNSS;
                    ViewUseSS_GNSS.Enabled = sortItem.EnableSS_GNSS;
                }
                else
                {
                    // Otherwise the hidden GNSS reference-point row copies the plain
                    // reference-point value and enabled state.
                    ViewUseSS.Item = sortItem.UseSS;
                    ViewUseSS.Enabled = sortItem.EnableSS;

                    // ---基準点(GNSS)---
                    ViewUseSS_GNSS.Item = sortItem.UseSS;
                    ViewUseSS_GNSS.Enabled = sortItem.EnableSS;
                }

                // ---UDF(放樣点)---
                ViewUseUDF.Item = sortItem.UseUDF;
                ViewUseUDF.Enabled = sortItem.EnableUDF;

                // ユーザー指定データのリストを使用する
                if (VisibleUseStakeoutType)
                {
                    // Visible is only ever switched on here. When the flag is false, the selector
                    // stays hidden and keeps its default item.
                    ViewUseStakeoutType.Visible = VisibleUseStakeoutType;
                    ViewUseStakeoutType.Item = sortItem.UseStakeoutType;
                }
            }
        }

        public bool DoWork()
        {
            // Delegates entirely to CoordSelectSortTypeView's static DoWork using the stored
            // DataCenter.
            return CoordSelectSortTypeView.DoWork(DataCenter);
        }

        /// <summary>
        /// ビュー取得処理
        /// </summary>
        public bool WriteParameter()
        {
            // SortItem is created in OnInitialzeView, so that call must come before this one.
            SortItem.UseBM = ViewUseBM.Item;
            SortItem.UseCC = ViewUseCC.Item;
            SortItem.UseCP = ViewUseCP.Item;
            // Without GNSS_Ledger the hidden row is ignored and the GNSS flag follows the
            // known-point checkbox. For example, checking known points also saves UseCP_GNSS as
            // true.
            SortItem.UseCP_GNSS = AppPackageTool.CheckPackage(AppPackage.GNSS_Ledger) ? ViewUseCP_GNSS.Item : ViewUseCP.Item;
            SortItem.UseEM = ViewUseEM.Item;
            SortItem.UseSS = ViewUseSS.Item;
            // Same mirroring for reference points when TSBasic and GNSSBasic are not both
            // installed.
            SortItem.UseSS_GNSS = (AppPackageTool.CheckPackage(AppPackage.TSBasic) && AppPackageTool.CheckPackage(AppPackage.GNSSBasic)) ? ViewUseSS_GNSS.Item : ViewUseSS.Item;
            SortItem.UseUDF = ViewUseUDF.Item;
            SortItem.UseBM = ViewUseBM.Item;

            // ユーザー指定リストを使用する
            if (VisibleUseStakeoutType)
            {
                // When the selector is hidden, UseStakeoutType keeps the value that was read from
                // storage.
                SortItem.UseStakeoutType = ViewUseStakeoutType.Item;
            }

            // Saved under the same SearchPointType it was read with, so the two must not change in
            // between.
            SortItem.WriteSortAttribute(SearchPointType);

            // Always reports success; nothing above can fail except by throwing.
            return true;
        }

        #endregion

        #region "ユーザー指定データのリストを使用する"
        /// <summary>
        /// ユーザー指定データのリストを使用する
        /// </summary>
        public class View_UserStakeoutType : ViewObject
        {
            /// <summary>
            /// Four choices are added in a fixed order, each pairing the enum value with its
            /// localised label.
            /// </summary>
            public View_UserStakeoutType()
            {
                StackList.Add(new SelectItemData(Use_StakeoutType.All, ToString(Use_StakeoutType.All)));
                StackList.Add(new SelectItemData(Use_StakeoutType.StakeoutPointAll, ToString(Use_StakeoutType.StakeoutPointAll)));
                StackList.Add(new SelectItemData(Use_StakeoutType.StakeoutPointMeasured, ToString(Use_StakeoutType.StakeoutPointMeasured)));
                StackList.Add(new SelectItemData(Use_StakeoutType.StakeoutPointNotMeasured, ToString(Use_StakeoutType.StakeoutPointNotMeasured)));
                ViewControlType = ViewControlType.Select;
            }

            public Use_StakeoutType Item
            {
                get
                {
                    // The selected entry's data object is cast back to the enum.
                    return (Use_StakeoutType)SelectItemData.Data;
                }
                set
                {
                    // Stores the value together with its label, so ToString shows the matching
                    // text.
                    SetData(value, ToString(value));
                }
            }

            public override string ToString()
            {
                return SelectItemData.Text;
            }

            private static string ToString(Use_StakeoutType sortTyep)
            {
                // Unknown values fall through to the label for All.
                switch (sortTyep)
                {
                    default:
                    case Use_StakeoutType.All:
                        return Properties.Resources.CommonDetail_All;
                    case Use_StakeoutType.StakeoutPointAll:
                        return Properties.Resources.CommonDetail_StakeoutPointAll;
                    case Use_StakeoutType.StakeoutPointMeasured:
                        return Properties.Resources.CommonDetail_StakeoutPointMeasured;
                    case Use_StakeoutType.StakeoutPointNotMeasured:
                        return Properties.Resources.CommonDetail_StakeoutPointNotMeasured;
                }
            }
        }
        #endregion
    }
}
