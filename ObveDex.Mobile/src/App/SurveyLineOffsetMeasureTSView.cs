/*
 * Computes and shows where a total-station measurement lies relative to a reference straight line
 * or curve: offset length, offset width and, in 3D, a height value. On each received or completed
 * measurement, UpdateViewItems dispatches on the logic's DataType to CalcLineOffset or
 * CalcCurveOffset. These turn the raw data into a target coordinate, store it and the result on
 * the logic object, and return a status. CalcCreateViewMain then writes the three values, or an
 * uncalculated label, into the offset page. GetViewItems and UpdateViewItems are internal static
 * so SurveyOffsetMeasureGNSSView can reuse them, and a failure warning appears only for completed
 * measurements.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.Communications;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>反射用View (路線オフセット)</summary>
    public class SurveyLineOffsetMeasureTSView : BaseMeasureTSView
    {
        /// <summary>ビジネスロジック</summary>
        private BaseStakeoutOffsetLogic Data { get; set; }

        /// <summary>コンストラクタ</summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="tsControl">制御クラス</param>
        /// <param name="targetSet">プリズム</param>
        /// <param name="data">計算用データ</param>
        public SurveyLineOffsetMeasureTSView(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet, BaseStakeoutOffsetLogic data)
            : base(dataCenter, tsControl, targetSet)
        {
            ViewTitle = Properties.Resources.CommonTitle_Measure;
            Data = data;
        }

        /// <summary>元座標の次元</summary>
        public override Dimention Dimention { get { return Dimention.Dimention_3D; } }

        /// <summary>計測データの初期データを取得</summary>
        /// <param name="instance">BaseMeasureView</param>
        /// <param name="dimention">計算データの種類</param>
        /// <returns>MeasureDataTool</returns>
        internal static MeasureDataTool GetViewItems(BaseMeasureView instance, Dimention dimention)
        {
            // The first two rows are always offset length and offset width, shown as distances;
            // the third row gets its title and distance type only in 3D. The page is tagged
            // PageAdd0, which UpdateViewItems uses to find it again.
            MeasureDataTool tool = new MeasureDataTool(instance.AnglePrmIO, instance.CoordRes);
            tool.ListTitleF1[0] = Properties.Resources.SurveyLineOffset_OffsetLength;
            tool.ListTitleF1[1] = Properties.Resources.SurveyLineOffset_OffsetWidth;
            if (dimention == Dimention.Dimention_3D) { tool.ListTitleF1[2] = Properties.Resources.Items_VD; }
            tool.ListViewType[0] = MeasureDataTool.MeasureViewType.Distance;
            tool.ListViewType[1] = MeasureDataTool.MeasureViewType.Distance;
            if (dimention == Dimention.Dimention_3D) { tool.ListViewType[2] = MeasureDataTool.MeasureViewType.Distance; }
            tool.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageAdd0;
            tool.PageTitle = Properties.Resources.MsrPageTitle_Offset;
            return tool;
        }

        /// <summary>計測データを更新</summary>
        /// <param name="instance">BaseMeasureView</param>
        /// <param name="rawData">計測値</param>
        /// <param name="flag">true:警告メッセージを表示</param>
        /// <param name="data">新しいビジネスロジック</param>
        /// <returns>リスト</returns>
        internal static List<MeasureDataTool> UpdateViewItems(BaseMeasureView instance, BaseRawData rawData, bool flag, ref BaseStakeoutOffsetLogic data)
        {
            // The status starts as ErrorInvalidCoord with an empty result, so a DataType matching
            // neither case leaves every value shown as uncalculated.
            BasicCalc2D.Status calcStatus = BasicCalc2D.Status.ErrorInvalidCoord;
            LineOffsetResult lineOffsetResult = new LineOffsetResult();
            switch (data.DataType)
            {
                case BaseStakeoutOffsetLogic.Data_Type.Line:
                    StakeoutLineOffsetLogic stakeoutLine = data as StakeoutLineOffsetLogic;
                    calcStatus = CalcLineOffset(rawData, ref stakeoutLine);
                    lineOffsetResult = stakeoutLine.LineOffsetResult;
                    break;

                case BaseStakeoutOffsetLogic.Data_Type.Curve:
                    StakeoutCurveOffsetLogic curveOffset = data as StakeoutCurveOffsetLogic;
                    calcStatus = CalcCurveOffset(rawData, ref curveOffset);
                    // The curve result is read even when the calculation failed;
                    // CalcCreateViewMain ignores it unless the status is Success.
                    lineOffsetResult = curveOffset.CurveOffsetResult;
                    break;
            }
            // 表示用データを作成
            int index = instance.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.PageAdd0);
            // The offset page is found by its type rather than a fixed index, because it is
            // appended after whatever pages the base view created. ListDspData is a property, so
            // it is copied to a local to be passed by ref and assigned back afterwards.
            List<MeasureDataTool> listDspData = instance.ListDspData;
            CalcCreateViewMain(lineOffsetResult, calcStatus, index, ref listDspData);
            instance.ListDspData = listDspData;
            // 失敗時
            if ((calcStatus != BasicCalc2D.Status.Success) & flag) { MesBox.ShowWarning(Properties.Resources.CommonMessage_CalculationFailed); }
            return instance.ListDspData;
        }

        /// <summary>計測値と計算用データを計算してビジネスロジックを更新</summary>
        /// <param name="rawData">計測値</param>
        /// <param name="data">ビジネスロジック</param>
        /// <returns>計算結果</returns>
        private static BasicCalc2D.Status CalcLineOffset(BaseRawData rawData, ref StakeoutLineOffsetLogic data)
        {
            // 必要なデータチェック
            if (data == null) { return BasicCalc2D.Status.ErrorParameter; }
            // Missing logic, data center or raw data returns ErrorParameter before anything is
            // stored on the logic object.
            if (data.DataCenter == null) { return BasicCalc2D.Status.ErrorParameter; }
            if (rawData == null) { return BasicCalc2D.Status.ErrorParameter; }
            // 計測座標の算出
            {
                // The measured coordinate and a new raw data instance from RawDataTool are stored
                // on the logic object before calculating, so they are kept even if the calculation
                // fails.
                data.CoordPT.Coordinate = data.DataCenter.GetTargetCoordinate(rawData, false);
                data.RawDataPT = RawDataTool.GetNewInstance(rawData);
            }
            // 計算実行
            Coordinate p1, p2;
            // With the end point as reference, P2 and P1 are swapped, so the calculation starts
            // from P2.
            if (data.ReferencePositionType == ReferencePositionType.StartPoint)
            {
                p1 = data.CoordP1.Coordinate;
                p2 = data.CoordP2.Coordinate;
            }
            else
            {
                p1 = data.CoordP2.Coordinate;
                p2 = data.CoordP1.Coordinate;
            }
            BasicCalc2D.Status status = BasicCalc2D.CalcLineOffset(p1, p2, data.CoordPT.Coordinate, out LineOffsetResult result);
            // 終点基準の場合の符号調整
            if (data.ReferencePositionType != ReferencePositionType.StartPoint)
            {
                // Length and width are then negated: 12.5 and -3.0 become -12.5 and 3.0, while
                // OffsetHeight stays as computed. This happens whatever the status, and the result
                // is stored even on failure.
                result.OffsetLength = (-1) * result.OffsetLength;
                result.OffsetWidth = (-1) * result.OffsetWidth;
            }
            data.LineOffsetResult = result;
            // 現在の計算結果を返す
            return status;
        }

        /// <summary>計測値と計算用データを計算してビジネスロジックを更新</summary>
        /// <param name="rawData">計測値</param>
        /// <param name="data">ビジネスロジック</param>
        /// <returns>計算結果</returns>
        private static BasicCalc2D.Status CalcCurveOffset(BaseRawData rawData, ref StakeoutCurveOffsetLogic data)
        {
            // 必要なデータチェック
            if (data == null) { return BasicCalc2D.Status.ErrorParameter; }
            if (data.DataCenter == null) { return BasicCalc2D.Status.ErrorParameter; }
            if (rawData == null) { return BasicCalc2D.Status.ErrorParameter; }
            // 計測座標の算出
            {
                data.CoordPT.Coordinate = data.DataCenter.GetTargetCoordinate(rawData, false);
                data.RawDataPT = RawDataTool.GetNewInstance(rawData);
            }
            // 計算実行
            BasicCalc2D.Status status = BasicCalc2D.Status.General;
            CurveOffsetResult resultOffset;
            // The curve is defined in one of four ways. StartFinish_Radius, which is also used for
            // any unlisted value, takes both end points and the radius. Finish_HA takes P1, P2,
            // HA1 and HA2. Radius_HA takes P1, HA1, HA2 and the radius. Radius_Length takes P1,
            // HA1, the radius and the arc length.
            switch (data.CurvePrmWay)
            {
                case CurvePrmWay.StartFinish_Radius:
                default:
                    status = BasicCalc2D.CalcCurveOffset(data.CoordP1.Coordinate, data.CoordP2.Coordinate, data.Radius, data.CoordPT.Coordinate, out resultOffset);
                    break;

                case CurvePrmWay.Finish_HA:
                    status = BasicCalc2D.CalcCurveOffset(data.CoordP1.Coordinate, data.CoordP2.Coordinate, data.HA1, data.HA2, data.CoordPT.Coordinate, out resultOffset);
                    break;

                case CurvePrmWay.Radius_HA:
                    status = BasicCalc2D.CalcCurveOffset(data.CoordP1.Coordinate, data.HA1, data.HA2, data.Radius, data.CoordPT.Coordinate, out resultOffset);
                    break;

                case CurvePrmWay.Radius_Length:
                    status = BasicCalc2D.CalcCurveOffset(data.CoordP1.Coordinate, data.HA1, data.Radius, data.ArcLength, data.CoordPT.Coordinate, out resultOffset);
                    break;
            }
            // CurveOffsetResult is replaced only on success; a failed call keeps the previous
            // result.
            if (status == BasicCalc2D.Status.Success) { data.CurveOffsetResult = new CurveOffsetResult(resultOffset); }
            return status;
        }

        /// <summary>オフセット結果を表示データに設定</summary>
        /// <param name="lineOffsetResult">オフセット結果</param>
        /// <param name="status">計算結果</param>
        /// <param name="index">ページ番号</param>
        /// <param name="listDspData">表示データ</param>
        private static void CalcCreateViewMain(LineOffsetResult lineOffsetResult, BasicCalc2D.Status status, int index, ref List<MeasureDataTool> listDspData)
        {
            // Writes rows 0, 1 and 2 of the page at index. Any value equal to Distance.DataEmpty
            // shows the uncalculated label, and every value does when the status is not Success.
            if (listDspData == null) { return; }
            if (status == BasicCalc2D.Status.Success)
            {
                // 成功
                if (lineOffsetResult.OffsetLength != Distance.DataEmpty)
                {
                    listDspData[index].SetMsrData(0, AppResources.ToString(lineOffsetResult.OffsetLength));
                }
                else
                {
                    listDspData[index].SetMsrData(0, Properties.Resources.BatterRailLabel_Uncalculation);
                }
                if (lineOffsetResult.OffsetWidth != Distance.DataEmpty)
                {
                    listDspData[index].SetMsrData(1, AppResources.ToString(lineOffsetResult.OffsetWidth));
                }
                else
                {
                    listDspData[index].SetMsrData(1, Properties.Resources.BatterRailLabel_Uncalculation);
                }
                if (lineOffsetResult.OffsetHeight != Distance.DataEmpty)
                {
                    listDspData[index].SetMsrData(2, AppResources.ToString(lineOffsetResult.OffsetHeight));
                }
                else
                {
                    listDspData[index].SetMsrData(2, Properties.Resources.BatterRailLabel_Uncalculation);
                }
            }
            else
            {
                // 失敗時
                listDspData[index].SetMsrData(0, Properties.Resources.BatterRailLabel_Uncalculation);
                listDspData[index].SetMsrData(1, Properties.Resources.BatterRailLabel_Uncalculation);
                listDspData[index].SetMsrData(2, Properties.Resources.BatterRailLabel_Uncalculation);
            }
        }

        #region " イベント "

        /// <summary>初期表示時</summary>
        internal override void OnInitViewItems()
        {
            try
            {
                // The base pages are built first and the offset page is appended after them, with
                // its third row set up only when GetDimention gives 3D.
                base.OnInitViewItems();
                Dimention dimention = GetDimention(Data);
                MeasureDataTool tool = GetViewItems(this, dimention);
                ListDspData.Add(tool);
            }
            catch (Exception ex) { MesBox.ShowUnexpected(ex); }
        }

        /// <summary>計測値を受信</summary>
        protected override void OnMeasureDataReceived(TSRawData tsRawData)
        {
            // Live readings recalculate with flag false, so a failure shows only the uncalculated
            // labels, without a warning.
            try
            {
                // 親クラスの処理実行
                base.OnMeasureDataReceived(tsRawData);
                // 計測値表示
                CalcCreateView(tsRawData, false);
            }
            catch (Exception ex) { MesBox.ShowUnexpected(ex); }
        }

        /// <summary>計算を行って表示</summary>
        /// <param name="tsRawData">ＴＳデータ</param>
        /// <param name="flag">true:計算失敗時にメッセージボックスを表示</param>
        private void CalcCreateView(TSRawData tsRawData, bool flag)
        {
            // Data is a property, so it goes through a local for the ref call and is written back
            // afterwards.
            BaseStakeoutOffsetLogic data = Data;
            ListDspData = UpdateViewItems(this, tsRawData, flag, ref data);
            Data = data;
        }

        /// <summary>計測完了時</summary>
        protected override void OnMeasureCompleted(TSRawData tsRawData)
        {
            // Completed measurements pass flag true, so a failed calculation also raises the
            // calculation-failed warning.
            try
            {
                // 親クラスの処理実行
                base.OnMeasureCompleted(tsRawData);
                // 計算して表示
                CalcCreateView(tsRawData, true);
            }
            catch (Exception ex) { MesBox.ShowUnexpected(ex); }
        }

        /// <summary>ＯＫボタンクリック時</summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        /// <remarks>buttonOK.Click</remarks>
        public override void OnButtonOKClick(object sender, EventArgs e)
        {
            // After the base OK handling, the shown measurement values are reset for the next
            // measurement.
            try
            {
                // 親クラスの処理実行
                base.OnButtonOKClick(sender, e);
                // 計測データを初期化
                ClearMsrData(true);
            }
            catch (Exception ex) { MesBox.ShowUnexpected(ex); }
        }

        #endregion " イベント "

        /// <summary>元座標の次元を取得</summary>
        /// <param name="data">データ</param>
        /// <returns>元座標の次元</returns>
        internal static Dimention GetDimention(BaseStakeoutOffsetLogic data)
        {
            // Only a set-up station without an instrument Z value gives 2D; a station not yet set
            // up, or one with Z, gives 3D.
            if (data.DataCenter.CurrentStation.SetupDone)
            {
                if (!data.DataCenter.CurrentStation.InstrumentCoordinate.Z.HasValue)
                {
                    return Dimention.Dimention_2D;
                }
                else
                {
                    return Dimention.Dimention_3D;
                }
            }
            else
            {
                return Dimention.Dimention_3D;
            }
        }
    }
}
