/*
 * Shows live as-built differences between a total-station measurement and a planned road point,
 * and holds the static helpers that the GNSS view reuses. OnInitViewItems adds two pages:
 * GetViewItems1 lays out the cross-section difference rows and GetViewItems2 lays out the measured
 * road values. Each reading then goes through UpdateViewItems. There, CalcAsBuilt turns the raw
 * data into a coordinate and a RoadPosition stored on the shared StakeoutRoadPointLogic, CalcDiff
 * subtracts the plan from it, and CalcCreateViewMain1 and CalcCreateViewMain2 fill the two pages,
 * located by page type. The same logic object later feeds the result, save and log classes.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// トータルステーション用道路席用計画測設計測画面
    /// </summary>
    public class SurveyAsBuiltMeasureTSView : BaseMeasureTSView
    {
        #region プロパティ
        
        /// <summary>
        /// データ保持クラス
        /// </summary>
        private StakeoutRoadPointLogic Data { get; set; }

        /// <summary>
        /// 次元
        /// </summary>
        public override Dimention Dimention { get { return Dimention.Dimention_3D; } }
        #endregion プロパティ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SurveyAsBuiltMeasureTSView(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet, StakeoutRoadPointLogic data)
            : base(dataCenter, tsControl, targetSet)
        {
            this.ViewTitle = Resources.CommonTitle_Measure;
            this.Data = data;
            this.TargetCoodForDebug = data.StakeoutInfo.TargetCoordinate.Coordinate;
            this.TitleMessage.TextMain = MeasureMessage(data.StakeoutInfo.TargetCoordinate.PointName);
        }

        /// <summary>
        /// 横断方向用　オフセット差を計算する
        /// </summary>
        internal static bool CalcDiff(RoadPosition roadMeasure, RoadPosition roadPlan,
                                        ref Distance diffHeight,
                                        ref Distance diffCLLength,
                                        ref Distance diffCumulativeDist)
        {
            // Both positions are required. On false the ref outputs keep what the caller passed
            // in, which in UpdateViewItems is Distance.DataEmpty.
            if (roadMeasure != null && roadPlan != null)
            {
                // Each difference is measured minus plan. A measured offset of 3.20 against a
                // planned 3.00 gives diffCLLength 0.20, and a measured height of 10.05 against
                // 10.00 gives diffHeight 0.05.
                diffHeight = roadMeasure.OffsetCoord.Z - roadPlan.OffsetCoord.Z;
                diffCLLength = roadMeasure.OffsetDist - roadPlan.OffsetDist;
                diffCumulativeDist = roadMeasure.CumulativeDist - roadPlan.CumulativeDist;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 計測画面用　計算　& 画面データ作成
        /// </summary>
        internal static MeasureDataTool GetViewItems1(BaseMeasureView instance, Dimention dimention)
        {
            // 横断方向用
            int index = 0;
            // Rows are filled through a running index so their order matches CalcCreateViewMain1.
            // In 3D the vertical, width and cross-section rows are at 0, 1 and 2. In 2D the
            // vertical row is left out, and width and cross-section move up to 0 and 1.
            MeasureDataTool listItem = new MeasureDataTool(instance.AnglePrmIO, instance.CoordRes);
            if (dimention == Dimention.Dimention_3D)
            {         
                listItem.ListTitleF1[index] = Resources.CommonRoad_DiffVertical;//	"Δ上下"
                listItem.ListViewType[index++] = MeasureDataTool.MeasureViewType.Distance;
            }
            
            listItem.ListTitleF1[index] = Resources.CommonRoad_DiffWidth_FromCenterPoint;// "Δ幅員"
            listItem.ListViewType[index++] = MeasureDataTool.MeasureViewType.Distance;
            listItem.ListTitleF1[index] = Resources.CommonRoad_DiffXSection;//	"Δ横"
            listItem.ListViewType[index++] = MeasureDataTool.MeasureViewType.Distance;
            // PageAdd0 is the type UpdateViewItems looks up to find this page again.
            listItem.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageAdd0;
            listItem.PageTitle = Resources.MsrPageTitle_FormCtrlDiff;// "差異(横断方向)";

            return listItem;
        }

        /// <summary>
        /// 計測画面用　差データ作成
        /// </summary>
        internal static MeasureDataTool GetViewItems2(BaseMeasureView instance, Dimention dimention)
        {
            //道路計算値用
            MeasureDataTool listItem = new MeasureDataTool(instance.AnglePrmIO, instance.CoordRes);

            // Rows 0 to 3 are name, station, CL offset width and height, matching the cells
            // CalcCreateViewMain2 writes; row 3 gets a title only in 3D.
            listItem.ListTitleF1[0] = Resources.CommonRoad_PointName;//	"計画点名"
            listItem.ListTitleF1[1] = Resources.CommonRoad_Cumulative;//	"測点"
            listItem.ListTitleF1[2] = Resources.CommonRoad_WidthCLOffsetDifff;//	"幅員(CLオフセット)"
            if (dimention == Dimention.Dimention_3D)
            {
                listItem.ListTitleF1[3] = Resources.DataEditFormCtrlList_Height;//	"High"
            }

            listItem.ListViewType[0] = MeasureDataTool.MeasureViewType.Wide;
            listItem.ListViewType[1] = MeasureDataTool.MeasureViewType.CumulativDist;
            listItem.ListViewType[2] = MeasureDataTool.MeasureViewType.Distance;
            if (dimention == Dimention.Dimention_3D)
            {
                listItem.ListViewType[3] = MeasureDataTool.MeasureViewType.Distance;
            }

            // If no PageAdd0 page is found (-1), this page takes PageAdd0 itself; otherwise it
            // becomes PageAdd1, the type UpdateViewItems uses for the road value page.
            int indexPage = instance.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.PageAdd0);          // 追加情報(HV)PageAdd0が存在しない場合は
            listItem.MeasurePageIndex = indexPage == -1 ? MeasureDataTool.MeasurePageIndexType.PageAdd0 : MeasureDataTool.MeasurePageIndexType.PageAdd1;
            listItem.PageTitle = Resources.MsrPageTitle_Road;
            return listItem;
        }

        /// <summary>
        /// Fills the cross-section difference page from values CalcDiff already computed. Each
        /// value cell gets the magnitude through ToStringAbs, while the matching ListInfo entry
        /// gets text from a FormCtrlView helper that receives the signed value, so both come from
        /// the same difference. A value still equal to Distance.DataEmpty shows the uncalculated
        /// label with empty info. When status is false, cells 0 to 3 get that label whatever the
        /// dimension.
        /// </summary>
        private static void CalcCreateViewMain1(
                                     XSection xSection,
                                     Dimention dimention,
                                     Distance diffHeight,
                                     Distance diffCLLength,
                                     Distance diffCumulativeDist,
                                     Distance cumulativeDist,
                                     bool status,
                                     ref MeasureDataTool listItem)
        {
            if (listItem != null)
            {
                if (status)
                {
                    int index = 0;
                    if (dimention == Dimention.Dimention_3D)
                    {
                        if (diffHeight != Distance.DataEmpty)
                        {
                            listItem.SetMsrData(index, AppResources.ToStringAbs( diffHeight) );
                            listItem.ListInfo[index++] = FormCtrlView.GetHeightDiffStr(diffHeight);
                        }
                        else
                        {
                            listItem.SetMsrData(index, Resources.BatterRailLabel_Uncalculation);
                            listItem.ListInfo[index++] = string.Empty;
                        }
                    }

                    // Without the 3D row, index is still 0 here, so the width difference lands in
                    // the first row.
                    if (diffCLLength != Distance.DataEmpty)
                    {
                        listItem.SetMsrData(index, AppResources.ToStringAbs(diffCLLength) );
                        listItem.ListInfo[index++] = FormCtrlView.GetCLLengthDiffStr(diffCLLength, xSection);
                    }
                    else
                    {
                        listItem.SetMsrData(index, Resources.BatterRailLabel_Uncalculation);
                        listItem.ListInfo[index++] = string.Empty;
                    }

                    if (diffCumulativeDist != Distance.DataEmpty)
                    {
                        listItem.SetMsrData(index, AppResources.ToStringAbs(diffCumulativeDist));
                        listItem.ListInfo[index++] = FormCtrlView.GetCumulativeDistDiffStr(diffCumulativeDist);
                    }
                    else
                    {
                        listItem.SetMsrData(index, Resources.BatterRailLabel_Uncalculation);
                        listItem.ListInfo[index++] = string.Empty;
                    }
                }
                else
                {
                    listItem.SetMsrData(0, Resources.BatterRailLabel_Uncalculation);
                    listItem.SetMsrData(1, Resources.BatterRailLabel_Uncalculation);
                    listItem.SetMsrData(2, Resources.BatterRailLabel_Uncalculation);
                    listItem.SetMsrData(3, Resources.BatterRailLabel_Uncalculation);
                }
            }
        }

        /// <summary>
        /// 計測画面用　3次元計算値用　計算　& 画面データ作成
        /// </summary>
        internal static void CalcCreateViewMain2(DataCenter dataCenter, 
                                                 Dimention dimention, 
                                                 RoadPosition roadMeasure, 
                                                 Coordinate coordMeasure, 
                                                 bool status, 
                                                 ref MeasureDataTool listItem)
        {
            // Fills the road value page in the row order set by GetViewItems2. On success the
            // cells are written directly into ListMsrF1Data; otherwise they are set through
            // SetMsrData with the uncalculated label.
            if (listItem != null)
            {
                if (status && roadMeasure != null)
                {
                    listItem.ListMsrF1Data[0] = roadMeasure.Name;
                    if (roadMeasure.CumulativeDist != Distance.DataEmpty)
                        listItem.ListMsrF1Data[1] = AppResources.ToString(roadMeasure.CumulativeDist);
                    else
                        listItem.ListMsrF1Data[1] = Resources.BatterRailLabel_Uncalculation;

                    // The offset sign is flipped when SurveyAsBuiltResultView.IsStructureTypeRiver
                    // holds: an offset of 2.50 shows as -2.50 for such a job and as 2.50
                    // otherwise.
                    Distance num = (SurveyAsBuiltResultView.IsStructureTypeRiver(dataCenter)) ? -1 : 1;
                    if (roadMeasure.OffsetDist != Distance.DataEmpty)
                        listItem.ListMsrF1Data[2] = AppResources.ToString(num * roadMeasure.OffsetDist);
                    else
                        listItem.ListMsrF1Data[2] = Resources.BatterRailLabel_Uncalculation;

                    if (dimention == Dimention.Dimention_3D)
                    {
                        // The height comes from the measured coordinate itself, not from the road
                        // position.
                        if (coordMeasure.Z != Distance.DataEmpty)
                            listItem.ListMsrF1Data[3] = AppResources.ToString(coordMeasure.Z);
                        else
                            listItem.ListMsrF1Data[3] = Resources.BatterRailLabel_Uncalculation;
                    }
                }
                else
                {
                    listItem.SetMsrData(0, Resources.BatterRailLabel_Uncalculation);
                    listItem.SetMsrData(1, Resources.BatterRailLabel_Uncalculation);
                    listItem.SetMsrData(2, Resources.BatterRailLabel_Uncalculation);
                    listItem.SetMsrData(3, Resources.BatterRailLabel_Uncalculation);
                }
            }
        }

        /// <summary>
        /// Recalculates from one reading and refreshes both pages in place, returning the same
        /// ListDspData instance. A page whose type lookup yields no item is skipped.
        /// </summary>
        internal static List<MeasureDataTool> UpdateViewItems(BaseMeasureView instance,BaseRawData rawData, bool flag, ref StakeoutRoadPointLogic data)
        {
            // 差異の計算
            Distance diffHeight = Distance.DataEmpty;
            Distance diffCLLength = Distance.DataEmpty;
            Distance diffCumulativeDist = Distance.DataEmpty;
            Distance cumulativeDist = Distance.DataEmpty;

            // bStatus is true only when both the road position calculation and the differencing
            // succeed; it decides whether the pages show values or the uncalculated label.
            bool bStatus = false;
            if (CalcAsBuilt(rawData, ref data))
            {
                if (CalcDiff(data.RoadMeasure, data.RoadPlan, ref diffHeight, ref diffCLLength, ref diffCumulativeDist))
                {
                    cumulativeDist = data.RoadMeasure.CumulativeDist;
                    bStatus = true;
                }
            }

            int index = instance.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.PageAdd0);
            MeasureDataTool item = Util.Find(instance.ListDspData, index);

            // 横断方向用計算
            if (item != null)
            {
                CalcCreateViewMain1(data.XSection, data.Dimention, diffHeight, diffCLLength, diffCumulativeDist, cumulativeDist, bStatus, ref item);
                // The item is written back at the index it was found at, so the list keeps its
                // page order.
                instance.ListDspData[index] = item;
            }

            // 3次元計測値用計算
            index = instance.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.PageAdd1);
            item = Util.Find(instance.ListDspData, index);
            if (item != null)
            {
                // MeasureCoordinate is replaced only by a successful CalcAsBuilt, so whenever
                // bStatus is true it belongs to the same reading as RoadMeasure.
                CalcCreateViewMain2(data.DataCenter, data.Dimention, data.RoadMeasure, data.StakeoutInfo.MeasureCoordinate.Coordinate, bStatus, ref item);
                instance.ListDspData[index] = item;
            }

            // Only a completed measurement (flag true) raises the warning; streamed readings just
            // show the uncalculated label.
            if (!bStatus && flag)
            {
                MesBox.ShowWarning(Resources.CommonMessage_CalculationFailed);	//　計算できませんでした。
            }
            return instance.ListDspData;
        }

        #region メソッド(計測画面関係)

        /// <summary>
        /// 設計データ計算して表示用データを作成する
        /// </summary>
        private static bool CalcAsBuilt(BaseRawData rawData, ref StakeoutRoadPointLogic data)
        {
            // Turns the reading into the target coordinate and its position on the road. A new raw
            // data instance built from the reading is kept in StakeoutInfo.RawData, where
            // SurveyRoadRefSaveCoordView later takes it when recording the coordinate. RoadMeasure
            // is stored even when it is null or the plan is missing. MeasureCoordinate is updated
            // only on success, so after a failed reading it still holds the previous successful
            // point.
            if (data != null && data.DataCenter != null && rawData != null)
            {                
                // 測定点が計算できるかどうかを該当
                Coordinate targetCoordinate = data.DataCenter.GetTargetCoordinate(rawData, false);
                data.StakeoutInfo.RawData = RawDataTool.GetNewInstance(rawData);
                RoadPosition roadMeasure = StakeoutRoadSelectPointView.CalcRoadPosition(data.DataCenter, data.XSection, targetCoordinate);
                data.RoadMeasure = roadMeasure;

                if (roadMeasure != null && data.RoadPlan != null)
                {
                    data.RoadMeasure = roadMeasure;
                    data.StakeoutInfo.MeasureCoordinate = new SurveyCoordinate(targetCoordinate);
                    return true;
                }
            }
            return false;
        }

        #endregion メソッド(計測画面関係)

        #region

        internal override void OnInitViewItems()
        {
            try
            {
                base.OnInitViewItems();

                // The page layout follows Data.Dimention, not this view's Dimention property,
                // which always returns 3D.
                MeasureDataTool listDspData1 = GetViewItems1(this, this.Data.Dimention);
                this.ListDspData.Add(listDspData1);
                MeasureDataTool listDspData2 = GetViewItems2(this, this.Data.Dimention);
                this.ListDspData.Add(listDspData2);
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// カーポからの受信イベント
        /// </summary>
        /// <param name="tsRawData">生データ</param>
        protected override void OnMeasureDataReceived(TSRawData tsRawData)
        {
            try
            {
                base.OnMeasureDataReceived(tsRawData);
                // Each streamed reading recalculates and redraws both pages.
                this.CalcCreateView(tsRawData, false);
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        #region メソッド(計測画面関係)

        /// <summary>
        /// 計算　& 画面データ作成
        /// </summary>
        private void CalcCreateView(TSRawData tsRawData, bool flag)
        {
            // Data passes through a local because C# cannot pass a property by ref; assigning it
            // back keeps any change UpdateViewItems made.
            StakeoutRoadPointLogic data = this.Data;
            this.ListDspData = UpdateViewItems(this, tsRawData, flag, ref data);
            this.Data = data;
        }

        /// <summary>
        /// カーポからの観測完了イベント
        /// </summary>
        /// <param name="tsRawData">生データ</param>
        protected override void OnMeasureCompleted(TSRawData tsRawData)
        {
            try
            {            
                base.OnMeasureCompleted(tsRawData);
                // A completed measurement recalculates with flag true, so a failed calculation is
                // reported to the user.
                this.CalcCreateView(tsRawData, true);
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
        #endregion メソッド(計測画面関係)

        /// <summary>
        /// センサー（角度）が変更された場合に発生する
        /// </summary>
        public override void OnAngleChanged()
        {
        }

        /// <summary>
        /// ロードリボット：アジャスト計画画面：Menu実行処理
        /// </summary>
        /// <returns></returns>
        public bool DoWork()
        {
            // Returns false with a warning when the most recent calculation produced no road
            // position; the RoadPlan check done in CalcAsBuilt is not repeated here.
            if (Data.RoadMeasure == null)
            {
                MesBox.ShowWarning(Properties.Resources.CommonMessage_CalculationFailed);
                return false;
            }
            return true;
        }

        public override List<SelectItemData> OptionMenuDatas 
        {
            get
            {
                // The span item is appended to whatever the base menu provides, keyed by
                // OptionMenuItem.Span.
                List<SelectItemData> data = base.OptionMenuDatas;
                SelectItemData.AddMenuItem(Properties.Resources.CommonDetail_XSectionSpanSettings, OptionMenuItem.Span, ref data);
                return data;
            }
        }

        /// <summary>
        /// オプションメニュー
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary>
            /// 横断スパンの設定
            /// </summary>
            Span = 10,
            // Names the Android screens use.
            XsecitonSpanConfigutation = Span,
            /// <summary>
            /// Setting follows the alias, which equals Span (10), so Setting is 11.
            /// </summary>
            Setting,
        }
    }
    #endregion
}
