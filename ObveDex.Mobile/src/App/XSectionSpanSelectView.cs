/*
 * Sets the start and end points of a cross-section span, as coordinates that are stored in
 * DataCenter as cumulative distances. Toggling the checkbox saves the flag and reloads both points
 * from the stored cumulative distances. It looks first for an element point, then an intermediate
 * point, with an equal distance, and otherwise falls back to the alignment's first start or last
 * end point. DoWork validates both coordinates, converts them back to cumulative distances along
 * the horizontal alignment, stores them and writes each field's stack. The coordinate fields are
 * editable only while the checkbox is on.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 断面計測支距計算データ設定画面アクセサ
    /// </summary>
    public class XSectionSpanSelectView : BaseReferencePositionView
    {
        #region constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XSectionSpanSelectView(DataCenter dataCenter)
        {
            // Initialize gets dataCenter as an argument because the DataCenter property is
            // assigned only after it returns.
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

            // タイトルの設定
            ViewTitle = Properties.Resources.CommonDetail_XSectionSpanSettings;

            // ビューのタイプ
            LayoutType = LayoutType.Normal;

            // ---始点終点設定---
            ViewIsUseCumulative = new ViewBool();
            ViewIsUseCumulative.TextMain = Properties.Resources.CommonDetail_XSectionSpanSettings;
            // The handler reads the DataCenter property, which the constructor sets right after
            // Initialize.
            ViewIsUseCumulative.SelectedChanged += ViewIsUseCumulative_SelectedChanged;
            ViewList.Add(ViewIsUseCumulative);

            // 始点座標
            ViewCoordBP = new ViewSurveyCoordinate(dataCenter);
            // Both point pickers search centre-line points only.
            ViewCoordBP.SearchPointType = CoordSelectModule.Type.CenterPoint;
            ViewCoordBP.TextMain = Properties.Resources.CommonDetail_StartPoint;
            // Separate stack paths keep the start and end histories apart.
            ViewCoordBP.StackPath = StackTool.GetStackPath(dataCenter, @"XSectionSpan\CoordBP");
            ViewList.Add(ViewCoordBP);
          
            // 終点座標
            ViewCoordEP = new ViewSurveyCoordinate(dataCenter);
            ViewCoordEP.SearchPointType = CoordSelectModule.Type.CenterPoint;
            ViewCoordEP.TextMain = Properties.Resources.CommonDetail_EndPoint;
            ViewCoordEP.StackPath = StackTool.GetStackPath(dataCenter, @"XSectionSpan\CoordEP");
            ViewList.Add(ViewCoordEP);
        }
        #endregion

        #region private method

        private void ViewIsUseCumulative_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                bool isCumulative = ViewIsUseCumulative.Item;

                // 累加距離利用可否をデータセンターに保持
                DataCenter.IsUseCumulative = isCumulative;

                // 累加距離を参照し座標を取得
                ViewCoordBP.Item = GetCoordinateFromCumulative(DataCenter, DataCenter.CumulativeBP, false);
                // The last argument picks the fallback: false means alignment start, true means
                // alignment end.
                ViewCoordEP.Item = GetCoordinateFromCumulative(DataCenter, DataCenter.CumulativeEP, true);
                // The coordinate fields accept input only while the checkbox is on.
                ViewCoordBP.Enabled = isCumulative;
                ViewCoordEP.Enabled = isCumulative;
            }
            catch (Exception ex)
            {
                // Exceptions are shown to the user rather than escaping the event handler.
                MesBox.ShowUnexpected(ex);
            }
        }

        private static SurveyCoordinate GetCoordinateFromCumulative(DataCenter dataCenter, Distance cumulative, bool flag)
        {
            // With no DataCenter or no coordinate lists, the result is null.
            if (dataCenter != null && dataCenter.CoordinateControlList != null)
            {
                // 平面形状リストから、合致する値を持つデータを返却する
                if (dataCenter.CoordinateControlList.ListEM != null)
                {
                    // Element points are searched before intermediate points, and the first point
                    // whose distance RoundCalc.Compare judges equal wins.
                    DbElementPnt temp = dataCenter.CoordinateControlList.ListEM.Find(input => { return RoundCalc.Compare(input._CumulativeDist, cumulative) == 0; });
                    if (temp != null) { return CoordinateControl.ConvertToSurveyCoordinate(temp); }
                }
                // 中心線形状リストから、合致する値を持つデータを返却する
                if (dataCenter.CoordinateControlList.ListMid != null)
                {
                    DbIntermediatePnt temp = dataCenter.CoordinateControlList.ListMid.Find(input => { return (RoundCalc.Compare(input.CumulativeDist, cumulative) == 0); });
                    if (temp != null) { return CoordinateControl.ConvertToSurveyCoordinate(temp); }
                }
                // With no match in either list, the alignment's start or end point is used
                // instead.
                return GetCoordinateStartEnd(dataCenter, flag);
            }
            return null;
        }

        /// <summary>
        /// 測線始点、測線終点の取得
        /// </summary>
        private static SurveyCoordinate GetCoordinateStartEnd(DataCenter dataCenter, bool flag)
        {
            if (dataCenter != null && dataCenter.CoordinateControlList != null && dataCenter.CoordinateControlList.ListGM != null)
            {
                List<DbGmElement> gmList = dataCenter.CoordinateControlList.ListGM;
                // Example: with 3 geometry elements, flag true picks index 2 and its end point;
                // flag false picks index 0 and its start point.
                int gmIndex = flag ? gmList.Count - 1 : 0;
                DbGmElement gm = Util.Find(gmList, gmIndex);
                if (gm != null)
                {
                    int pntId = flag ? gm.EndPntID : gm.StartPntID;
                    // The chosen point is loaded from the database by ID. If it is not found, the
                    // method returns null.
                    DbElementPnt temp = DbElementPnt.SearchDB(dataCenter.DBConnection, pntId);
                    if (temp != null) { return CoordinateControl.ConvertToSurveyCoordinate(temp); }
                }
            }
            return null;
        }

        #endregion

        #region public method

        /// <summary>
        /// プロジェクトデータ
        /// </summary>
        private DataCenter DataCenter { get; set; }
        
        /// <summary>
        /// スパン距離利用可否
        /// </summary>
        public ViewBool ViewIsUseCumulative { get; private set; }

        /// <summary>
        /// 始点座標
        /// </summary>
        public ViewSurveyCoordinate ViewCoordBP { get; private set; }

        /// <summary>
        /// 終点座標
        /// </summary>
        public ViewSurveyCoordinate ViewCoordEP { get; private set; }

        public bool DoWork()
        {
            // 入力チェック
            if (CheckInputData(DataCenter, ViewCoordBP.Item, ViewCoordEP.Item))
            {
                DataCenter.IsUseCumulative = ViewIsUseCumulative.Item;
                // The points are kept as cumulative distances, which the checkbox handler turns
                // back into coordinates.
                DataCenter.CumulativeBP = GetCumulativeFromCoord(DataCenter, ViewCoordBP.Item);
                DataCenter.CumulativeEP = GetCumulativeFromCoord(DataCenter, ViewCoordEP.Item);

                // コントロールスタックにデータを保存
                ViewCoordBP.WriteStack();
                // Stacks are written only after validation passes.
                ViewCoordEP.WriteStack();
                return true;
            }
            return false;
        }

        private static bool CheckInputData(DataCenter dataCenter, SurveyCoordinate coordBP, SurveyCoordinate coordEP)
        {
            // 座標値が正常かどうか
            if (!CoordinateControl.CheckCoordinate(coordBP.Coordinate)) { MesBox.ShowWarning(Properties.Resources.CommonMessage_NotCoordData); return false; }
            if (!CoordinateControl.CheckCoordinate(coordEP.Coordinate)) { MesBox.ShowWarning(Properties.Resources.CommonMessage_NotCoordData); return false; }

            // 同じ座標値が入力されているかどうか
            if (!ReferencePotionTool.CheckNotEqualCoordinate(coordBP, coordEP)) { return false; }

            // 終点の測点が始点の測点より小さいかどうか
            Distance bpCumulative = GetCumulativeFromCoord(dataCenter, coordBP);
            // The end must not lie before the start along the alignment. Example: start at 120 m
            // and end at 80 m gives -40, which is rejected.
            if ((double)(GetCumulativeFromCoord(dataCenter, coordEP) - bpCumulative) < 0) { MesBox.ShowWarning(Properties.Resources.CommonMessage_CheckInputData); return false; }

            return true;
        }

        private static Distance GetCumulativeFromCoord(DataCenter dataCenter, SurveyCoordinate coord)
        {
            if (dataCenter != null && coord != null)
            {
                // The search range runs along the horizontal alignment. Example: start 100 m and
                // length 250 m give a range of 100 to 350 m.
                Distance startCumDist = dataCenter.Horizontal.CumulativeDist;
                Distance endCumDist = dataCenter.Horizontal.CumulativeDist + dataCenter.Horizontal.Length;
                RoadPosition temp = RoadCalc.CalcAsBuilt(dataCenter, coord.Coordinate, startCumDist, endCumDist);
                if (temp != null) { return temp.CumulativeDist; }
            }
            // DataEmpty is returned when DataCenter or the coordinate is missing, or when the
            // as-built calculation finds no position.
            return Distance.DataEmpty;
        }
        #endregion

        #region implements of abstraction
        /// <summary>
        /// ビュー初期設定処理
        /// </summary>
        public override void OnInitialzeView()
        {
            // 区間距離として最初に開く場合は座標入力モード
            if (DataCenter != null && !ViewCoordBP.Item.IsExist2D()) { ViewIsUseCumulative.Item = DataCenter.IsUseCumulative; }
        }

        /// <summary>
        /// ビュー取得処理
        /// </summary>
        public override void OnGetViewData()
        {
        }

        /// <summary>
        /// アイテムメニュー
        /// </summary>
        public override List<SelectItemData> GetPopupMenu(BaseViewObject input, ref bool is3DChecked)
        {
            // Whatever the item, the menu offers only coordinate selection, and is3DChecked is
            // left unchanged.
            List<SelectItemData> temp = new List<SelectItemData>();

            // 座標選択メニュー追加
            SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_CoordSelect, PopupMenuItem.CoordSelect, ref temp);

            return temp;
        }
        #endregion
    }
}
