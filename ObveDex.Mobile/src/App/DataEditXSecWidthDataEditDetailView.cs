/*
 * Builds the detail view for one entry of the cross-section width edit data. The view has a header
 * row with the cross-section name and a list of label/value rows describing the selected point.
 * GetData converts the incoming data to edit data and stores it in XSecEditData for the helper
 * methods to read. It then finds the entry at the given index, and AddList_Detail clears the list
 * and picks rows by point kind: benchmark, backsight (prism or instrument station), calculation
 * point, or tape-offset pole. The benchmark, prism and calculation-point branches end by appending
 * raw total-station readings through AddList_Detail_TSRaw.
 */
using System.Collections.Generic;

using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    ///データ編集(断面間隔)画面用フォームパーツコレクションを作成するクラス
    /// </summary>
    /// <remarks>BaseDetailViewを継承</remarks>
    public class DataEditXSecWidthDataEditDetailView : BaseDetailView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">アプリケーションデータ保持クラスへの参照</param>
        /// <param name="data">データ</param>
        public DataEditXSecWidthDataEditDetailView
            (
                DataCenter dataCenter,
                BaseLogicData data
            )
            : base(dataCenter, data)
        {
            // Must run in the constructor because GetData writes to ViewXSectionName.TextData,
            // which would throw a NullReferenceException if the header part had not been created
            // yet.
            Initialize();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();

            ViewTitle = Properties.Resources.CommonMenuItem_Detail;

            // The top list holds a single fixed row whose label is the cross-section name caption;
            // its value is left empty here and filled in by GetData.
            ViewListTop = new List<BaseViewObject>();

            ViewXSectionName = new ViewDetail();
            ViewXSectionName.TextMain = Properties.Resources.CommonRoad_XSectionName;
            ViewListTop.Add(ViewXSectionName);
        }

        /// <summary>
        /// 断面間隔計算アウトプットを編集したデータ
        /// </summary>
        private XSecWidthEditData XSecEditData { get; set; }

        /// <summary>
        /// XSectionName表示パーツ(ViewDetail)
        /// </summary>
        /// <value>XSectionName表示パーツ(ViewDetail)</value>
        public ViewDetail ViewXSectionName { private set; get; }

        /// <summary>
        /// データ取得
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="index">データリストのインデックス番号</param>
        /// <param name="viewList">データ表示用フォームパーツリスト(格納先)</param>
        /// <returns>true:成功、　false:失敗</returns>
        protected override bool  GetData(BaseLogicData data, int index,  ref List<BaseViewObject> viewList)
        {
            // データを判定して XSecWidthEditDataを取得
            var editData = XSecWidthEditData.GetInstance(data);
            // A null result means the data could not be turned into cross-section edit data, so
            // false is returned and neither the header nor viewList is touched.
            if (editData != null)
            {
                // Stored before the lookup because AddList_Detail and its helpers read
                // XSecEditData.XMeasureControl to search measure points and tape offsets.
                this.XSecEditData = editData;
                // The entry is looked up by the list index; when no entry exists for that index
                // the method falls through to false.
                var sec = Util.Find(editData.ListAllData, index);
                if (sec != null)
                {
                    // With a null viewList the entry still counts as found and true is returned,
                    // but the header text is not updated and no rows are built.
                    if (viewList != null)
                    {
                        var count = XSecEditData.GetFWPointNum();
                        // The header value becomes the name of the measure-point set, which is the
                        // same for every entry in the list.
                        ViewXSectionName.TextData = editData.XMeasurePnts.Name;
                        this.AddList_Detail(sec, ref viewList);
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 詳細（一覧から選択した項目の詳細）を作成
        /// </summary>
        /// <param name="xSecAllData">断面データ</param>
        private void AddList_Detail(XSecAllData xSecAllData, ref List<BaseViewObject> viewList)
        {
            if (viewList != null)
            {
                // Cleared first so rows from a previously selected entry never remain, even when
                // no branch below adds anything.
                viewList.Clear();
                int pntID = xSecAllData.PntID;

                // 観測点 or TSポール？
                if (xSecAllData.XMeasurePnt != null)
                {
                    // 観測点？
                    var xMeasurePnt = this.XSecEditData.XMeasureControl.SearchDBXMeasurePnt(pntID);
                    if (xMeasurePnt != null)
                    {
                        // The benchmark test comes before the BackSight test, so a benchmark point
                        // is always shown as BM even if its BackSight flag is set.
                        if (xMeasurePnt.PointType == (int)XSecWidthCalc.PntType.BenchMark)
                        {
                            // BMのデータ
                            AddList_Detail_BM(this.DataCenter, xMeasurePnt, ref viewList);
                            return;
                        }
                        else if (xMeasurePnt.BackSight)
                        {
                            // プリズム局あり
                            AddList_Detail_BS(this.DataCenter, this.XSecEditData, xMeasurePnt, ref viewList);
                            return;
                        }
                        else
                        {
                            // 計算点
                            AddList_Detail_FW(this.DataCenter, this.XSecEditData, xMeasurePnt, ref viewList);
                            return;
                        }
                    }
                }
                else
                {
                    // TSポールか?
                    XMeasureTapeOffset tapeOffset = this.XSecEditData.XMeasureControl.SearchDBXMeasureTapeOffset(pntID);
                    // tapeOffset may be null, in which case the pole helper adds nothing and the
                    // list stays empty.
                    AddList_Detail_Pole(this.XSecEditData, tapeOffset, ref viewList);
                }
            }
        }

        /// <summary>
        /// BMの編集情報を作成
        /// </summary>
        /// <param name="dataCenter">アプリケーションデータ保持クラスへの参照</param>
        /// <param name="pnt">観測点を格納したXMeasurePnt</param>
        private void AddList_Detail_BM(DataCenter dataCenter, XMeasurePnt pnt, ref List<BaseViewObject> viewList)
        {
            if (dataCenter != null && pnt != null)
            {
                var search = new RawDataControl(dataCenter);
                // The raw record is found through TSRawID cast to int; if none exists, no BM rows
                // are added at all, and AddList_Detail_TSRaw repeats this same lookup afterwards.
                var rawData = search.SearchDB((int)pnt.TSRawID);
                if (rawData != null)
                {
                    // 種類
                    ListTool.AddList(Properties.Resources.SurveyXSectionWidth_PointType, Properties.Resources.SurveyXSectionWidth_PointTypeBenchMark, ref viewList);

                    // 点名
                    ListTool.AddList(Properties.Resources.CommonDetail_PointName, rawData.PointName, ref viewList);

                    // Two blank rows pad the benchmark block to four rows (type, name, blank,
                    // blank), the same count the prism and calculation-point branches add before
                    // the raw readings.
                    ListTool.AddList(string.Empty, string.Empty, ref viewList);
                    ListTool.AddList(string.Empty, string.Empty, ref viewList);

                    AddList_Detail_TSRaw(dataCenter, pnt, ref viewList);
                }
            }
        }

        /// <summary>
        /// XSec.観測局(BM以外)の編集情報を作成したリストの作成
        /// </summary>
        /// <param name="dataCenter">アプリケーションデータ保持クラスへの参照</param>
        /// <param name="xSecEditData">断面間隔計算アウトプットを編集したデータ</param>
        /// <param name="pnt">観測点を格納したXMeasurePnt</param>
        private void AddList_Detail_BS(DataCenter dataCenter, XSecWidthEditData xSecEditData, XMeasurePnt pnt, ref List<BaseViewObject> viewList)
        {
            if (dataCenter != null && xSecEditData != null && pnt != null)
            {
                // A prism measuring state shows the point as a backsight target followed by raw
                // readings; any other state shows it as an instrument station with the instrument
                // height and no raw readings.
                if (pnt.MsrState == (int)XSecWidthCalc.MeasuringState.Prism)
                {
                    // 種類
                    ListTool.AddList(Properties.Resources.SurveyXSectionWidth_PointType, Properties.Resources.CommonCaption_BS, ref viewList);

                    // BS
                    ListTool.AddList(Properties.Resources.StationDetail_BSName, xSecEditData.ToStringBSRefPoint(pnt, false), ref viewList);

                    // 積高 
                    ListTool.AddList(Properties.Resources.DataEditXSecWidth_DetailStakeHeight, AppResources.ToString((Distance)pnt.StakeLen), ref viewList);

                    // 観測位置
                    ListTool.AddList(Properties.Resources.SurveyXSectionWidth_InstPosition, Properties.Resources.SurveyXSectionWidth_InstPositionOther, ref viewList);

                    AddList_Detail_TSRaw(dataCenter, pnt, ref viewList);
                }
                else
                {
                    // 観測局

                    // 種類
                    ListTool.AddList(Properties.Resources.CommonCaption_Instrument, xSecEditData.ToStringBSRefPoint(pnt, false), ref viewList);

                    // 積高 
                    ListTool.AddList(Properties.Resources.DataEditXSecWidth_DetailStakeHeight, AppResources.ToString((Distance)pnt.StakeLen), ref viewList);

                    // 観測位置
                    ListTool.AddList(Properties.Resources.SurveyXSectionWidth_InstPosition, Properties.Resources.SurveyXSectionWidth_InstPositionXSection, ref viewList);

                    // 器械高
                    ListTool.AddList(Properties.Resources.StationDetail_HeightInstrument, AppResources.ToString(XSecWidthEditParts.GetInstrumentHeight(dataCenter, pnt)), ref viewList);
                }
            }
        }

        /// <summary>
        /// XSec.観測局(BM以外)の編集情報を作成したリストの作成
        /// </summary>
        /// <param name="dataCenter">アプリケーションデータ保持クラスへの参照</param>
        /// <param name="xSecEditData">断面間隔計算アウトプットを編集したデータ</param>
        /// <param name="pnt">観測点を格納したXMeasurePnt</param>
        private static void AddList_Detail_FW(DataCenter dataCenter, XSecWidthEditData xSecEditData, XMeasurePnt pnt, ref List<BaseViewObject> viewList)
        {
            // Adds four rows (type, pole name, stake height, direction) and then the raw readings,
            // the same layout as the BM and prism branches.
            if (dataCenter != null && xSecEditData != null && pnt != null && viewList != null)
            {
 
                // 種類
                ListTool.AddList(Properties.Resources.SurveyXSectionWidth_PointType, xSecEditData.ToStringFW(pnt), ref viewList);

                // ポール名
                var poleName = xSecEditData.ToStringFW(pnt.XMeasurePntID);
                ListTool.AddList(Properties.Resources.CommonDetail_PointName, poleName, ref viewList);

                // 積高 
                ListTool.AddList(Properties.Resources.DataEditXSecWidth_DetailStakeHeight, ((Distance)pnt.StakeLen != Distance.DataEmpty) ? AppResources.ToString((Distance)pnt.StakeLen) : string.Empty, ref viewList);

                // 左右
                XSecWidthCalc.RightLeft rightLeft = (XSecWidthCalc.RightLeft)pnt.LeftSide;
                // LeftSide is cast to the RightLeft enum. Only First_Right and First_Left get a
                // labelled row; any other value adds a blank row so the block still has four rows.
                if (rightLeft == XSecWidthCalc.RightLeft.First_Right)
                {
                    ListTool.AddList(Properties.Resources.SurveyXSectionWidth_Direction, Properties.Resources.DataEditFormCtrl_Right, ref viewList);
                }
                else if (rightLeft == XSecWidthCalc.RightLeft.First_Left)
                {
                    ListTool.AddList(Properties.Resources.SurveyXSectionWidth_Direction, Properties.Resources.DataEditFormCtrl_Left, ref viewList);
                }
                else
                {
                    ListTool.AddList(string.Empty, string.Empty, ref viewList);
                }
                AddList_Detail_TSRaw(dataCenter, pnt, ref viewList);
            }
        }

        /// <summary>
        /// 詳細情報を作成
        /// </summary>
        /// <param name="dataCenter">アプリケーションデータ保持クラスへの参照</param>
        /// <param name="pnt">計測点データ</param>
        private static void AddList_Detail_TSRaw(DataCenter dataCenter, XMeasurePnt pnt, ref List<BaseViewObject> viewList)
        {
            if (dataCenter != null && pnt != null && viewList != null)
            {
                // Raw検索
                var search = new RawDataControl(dataCenter);
                // If no raw record matches TSRawID, nothing is appended and the point shows only
                // the rows its caller already added.
                var rawData = search.SearchDB((int)pnt.TSRawID);
                if (rawData != null)
                {
                    // 点名はない

                    // 空行
                    ListTool.AddList(string.Empty, string.Empty, ref viewList);

                    // 水平
                    ListTool.AddList(Properties.Resources.CommonAngle_HA, AppResources.ToString(rawData.HorizontalAngle), ref viewList);

                    // 高低
                    ListTool.AddList(Properties.Resources.CommonAngle_VA, AppResources.ToString(rawData.VerticalAngle), ref viewList);

                    // 斜距離
                    ListTool.AddList(Properties.Resources.CommonDistance_SD, AppResources.ToString(rawData.SlopeDistance), ref viewList);

                    // ターゲット高
                    ListTool.AddList(Properties.Resources.CommonHeight_Target, AppResources.ToString(rawData.TargetHeight), ref viewList);

                    // 受光日時
                    var t = rawData.TimeStamp;
                    // The time stamp is converted to local time before formatting with the default
                    // format, so the shown value depends on the device time zone and culture.
                    ListTool.AddList(Properties.Resources.DataEditFormCtrl_TimeStamp, t.ToLocalTime().ToString(), ref viewList);
                }
           }
        }

        /// <summary>
        /// 編集情報に格納したTSポール情報の文字列リストの作成
        /// </summary>
        /// <param name="xSecEditData">断面間隔計算アウトプットを編集したデータ</param>
        /// <param name="pnt">TSポール情報を格納したXMeasureTapeOffset情報</param>
        private static void AddList_Detail_Pole(XSecWidthEditData xSecEditData, XMeasureTapeOffset pnt, ref List<BaseViewObject> viewList)
        {
            if (xSecEditData != null && pnt != null && viewList != null)
            {
                // The pole block starts from an empty list, so it is the only content shown for a
                // pole.
                viewList.Clear();
                // 種類
                ListTool.AddList(Properties.Resources.SurveyXSectionWidth_PointType, Properties.Resources.SurveyXSectionWidth_PointTypePole, ref viewList);
                // ポール名
                var poleName = xSecEditData.ToStringPole(pnt.XSTapeOffsetID);
                ListTool.AddList(Properties.Resources.CommonDetail_PointName, poleName, ref viewList);

                // 高さ
                ListTool.AddList(Properties.Resources.DataEditXSecWidth_DetailPoleH, (Distance)pnt.OffsetH, ref viewList);

                // 幅
                ListTool.AddList(Properties.Resources.DataEditXSecWidth_DetailPoleW, (Distance)pnt.OffsetW, ref viewList);
            }
        }

    }
}
