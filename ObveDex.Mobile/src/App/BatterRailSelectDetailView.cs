/*
 * Shows the results of a batter rail stakeout as fifteen detail rows, each tagged with one
 * ResultItem value that Find later uses to look the row up. OnInitialzeView must build those rows
 * first; until then Find returns null and every update step skips its row. CalcAll then runs
 * BatterRailCalc on a cross-section, writes the formatted distances and the slope figures of the
 * selected section line into the rows, highlights the row stored in BatterRailData.ResultItem and
 * keeps the results. LogBatterRail writes a header record and a child record of the results, but
 * only when the raw data holds a measurement. BatterRailData carries the results and reads its
 * method choice from the registry, and BatterRailSelectData carries the selected line and picks
 * its base endpoint.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Rows live in ViewList and each one carries its ResultItem in SelectItemData.Data, while
    /// ViewListTop holds a single road-name row.
    /// </summary>
    public class BatterRailSelectDetailView : BaseView
    {
        /// <summary>
        /// ViewList starts empty and is filled by OnInitialzeView, and the road-name row gets its
        /// data text only in UpdateResultList.
        /// </summary>
        public BatterRailSelectDetailView(DataCenter dataCenter, BatterRailData batterRailData, BatterRailSelectData batterRailSelectData)
        {
            this.ViewList = new List<BaseViewObject>();
            this.ViewTitle = Resources.MainMenu_Stakeout_BatterRail;
            this.LayoutType = Common.LayoutType.Setting;

            this.ViewListTop = new List<BaseViewObject>();
            this.ViewRoadName = new ViewDetail();
            this.ViewRoadName.TextMain = Resources.CommonRoad_XSectionName;
            this.ViewListTop.Add(this.ViewRoadName);

            this.DataCenter = dataCenter;
            this.BatterRailData = batterRailData;
            this.BatterRailSelectData = batterRailSelectData;
        }

        private DataCenter DataCenter { get; set; }

        private BatterRailData BatterRailData { get; set; }

        private BatterRailSelectData BatterRailSelectData { get; set; }

        /// <summary>
        /// Each value tags one row, and OnInitialzeView adds the rows in this same order;
        /// BatterRailData.ResultItem stores one of these values as the highlighted row.
        /// </summary>
        public enum ResultItem
        {
            FromXSection,
            HorizontalDiffernece,
            HeightDifference,
            PerpendicularDiffernece,
            MeasurePointSlopeLength,
            HeightStartPoint,
            HorizontalStartPoint,
            SeaLevel,
            FromCenterPoint,
            FromCenterLine,
            SlopeGradient,
            SlopeGradientRatio,
            SlopeLength,
            HorizontalWidth,
            VerticalHeight,
        }

        /// <summary>
        /// Chooses which pair of words GetTextSub appends to a value; None shows the signed value
        /// with no word.
        /// </summary>
        public enum ResultSign
        {
            BehindFront,
            InOut,
            UpDown,
            LeftRight,
            None,
        }

        /// <summary>
        /// The ref parameters let the calculation replace either instance, so callers must store
        /// the results back, as CalcAll does.
        /// </summary>
        public static void CalcBatterRailParameter(DataCenter dataCenter, XSection xSection, ref BatterRailData batterRailData, ref BatterRailSelectData batterRailSelectData)
        {
            BatterRailCalc.CalcBatterRailParameter(dataCenter, xSection, ref batterRailData, ref batterRailSelectData);
        }

        private void UpdateResultList(XSection xSection, BatterRailData batterRailData, BatterRailSelectData selectData)
        {
            // The list is copied into a local because a property cannot be passed by ref; it is
            // written back afterwards.
            var list = this.ViewList;
            UpdateResultListMain(xSection, batterRailData, selectData, ref list);

            // With no cross-section the road-name row keeps its previous text.
            if (xSection != null) this.ViewRoadName.TextData = xSection.Name;
            this.ViewList = list;
        }

        /// <summary>
        /// Returns false and changes nothing when the data, the selection or the list is null.
        /// Otherwise it fills the ten distance rows, then the five slope rows from the selected
        /// line's geometry. With no selected line the distance rows are left as they were, because
        /// SetResultDistanceItemToList does nothing without one, and the slope rows are cleared to
        /// empty text.
        /// </summary>
        public static bool UpdateResultListMain(XSection xSection, BatterRailData batterRailData, BatterRailSelectData selectData, ref List<BaseViewObject> list)
        {
            if (batterRailData != null && selectData != null && list != null)
            {
                var measured = batterRailData.Measured;
                var selectedLine = selectData.SelectedLine;

                // Front/back words go to the offset from the section, in/out words to horizontal
                // offsets and up/down words to vertical ones; sea level and the two centre offsets
                // are shown signed with no word.
                SetResultDistanceItemToList(ResultItem.FromXSection, batterRailData.FromXSection, ResultSign.BehindFront, measured, selectedLine, ref list);
                SetResultDistanceItemToList(ResultItem.HorizontalDiffernece, batterRailData.HorizontalDifference, ResultSign.InOut, measured, selectedLine, ref list);
                SetResultDistanceItemToList(ResultItem.HeightDifference, batterRailData.HeightDifference, ResultSign.UpDown, measured, selectedLine, ref list);
                SetResultDistanceItemToList(ResultItem.PerpendicularDiffernece, batterRailData.PerpendicularDiffernece, ResultSign.UpDown, measured, selectedLine, ref list);
                SetResultDistanceItemToList(ResultItem.MeasurePointSlopeLength, batterRailData.MeasurePointSlopeLength, ResultSign.UpDown, measured, selectedLine, ref list);
                SetResultDistanceItemToList(ResultItem.HeightStartPoint, batterRailData.HeightStartPoint, ResultSign.UpDown, measured, selectedLine, ref list);
                SetResultDistanceItemToList(ResultItem.HorizontalStartPoint, batterRailData.HorizontalStartPoint, ResultSign.InOut, measured, selectedLine, ref list);
                SetResultDistanceItemToList(ResultItem.SeaLevel, batterRailData.SeaLevel, ResultSign.None, measured, selectedLine, ref list);
                SetResultDistanceItemToList(ResultItem.FromCenterPoint, batterRailData.FromCenterPoint, ResultSign.None, measured, selectedLine, ref list);
                SetResultDistanceItemToList(ResultItem.FromCenterLine, batterRailData.FromCenterLine, ResultSign.None, measured, selectedLine, ref list);

                var slopeTextData = string.Empty;
                var slopeRatioTextData = string.Empty;
                var distTextData = string.Empty;
                var horizontalTextData = string.Empty;
                var heightTextData = string.Empty;
                if (selectData.SelectedLine != null)
                {
                    // The line's DataHandle is used as the index of its first composed point in
                    // the section.
                    var lineInfo = BatterRailSelectDetailView.CalcXSectionLineInfo(xSection, selectData.SelectedLine.DataHandle);
                    // Returning here leaves the five slope rows with whatever text they already
                    // had, while the distance rows have just been refreshed.
                    if (lineInfo == null) return true;

                    // XSectionLineInfoEx supplies the display strings for slope, slope ratio,
                    // length, width and height.
                    var viewInfo = new XSectionLineInfoEx(lineInfo);
                    slopeTextData = viewInfo.SlopeStr;
                    slopeRatioTextData = viewInfo.SlopeRatioStr;
                    distTextData = viewInfo.LengthStr;
                    horizontalTextData = viewInfo.LineWidthStr;
                    heightTextData = viewInfo.HeightStr;
                }

                // Each slope row is filled only if it exists in the list.
                var listItem = Find(list, ResultItem.SlopeGradient);
                if (listItem != null) listItem.TextData = slopeTextData;
                listItem = Find(list, ResultItem.SlopeGradientRatio);
                if (listItem != null) listItem.TextData = slopeRatioTextData;
                listItem = Find(list, ResultItem.SlopeLength);
                if (listItem != null) listItem.TextData = distTextData;
                listItem = Find(list, ResultItem.HorizontalWidth);
                if (listItem != null) listItem.TextData = horizontalTextData;
                listItem = Find(list, ResultItem.VerticalHeight);
                if (listItem != null) listItem.TextData = heightTextData;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Formats one distance row and returns true, or returns false without touching anything
        /// when there is no selected line or no list. For measured data, an empty value on one of
        /// the six measurement-relative items shows the uncalculated label, and an over-range value
        /// on any item other than the section offset, sea level or the two centre offsets shows the
        /// over-range text. All other cases fall through to rounding and formatting.
        /// </summary>
        private static bool SetResultDistanceItemToList(ResultItem resultItem, Distance data, ResultSign resultSign, bool measured, CadLineEntity selectedLine, ref List<BaseViewObject> list)
        {
            if (selectedLine != null && list != null)
            {
                if (measured)
                {
                    // Distance.DataEmpty marks a value that the calculation did not produce.
                    if (data == Distance.DataEmpty)
                    {
                        //計測点がない時は境界線辺での計測と判断し
                        //その他の計測結果項目は算出しない
                        if (selectedLine != null)
                        {
                            // Only these six items get the uncalculated label; an empty value on
                            // any other item falls through to the normal formatting below.
                            if (resultItem == ResultItem.HorizontalDiffernece
                                || resultItem == ResultItem.HeightDifference
                                || resultItem == ResultItem.PerpendicularDiffernece
                                || resultItem == ResultItem.MeasurePointSlopeLength
                                || resultItem == ResultItem.HeightStartPoint
                                || resultItem == ResultItem.HorizontalStartPoint
                            )
                            {
                                var listItem = Find(list, resultItem);
                                if (listItem != null)
                                {
                                    listItem.TextData = Resources.BatterRailLabel_Uncalculation;
                                    listItem.TextSub = string.Empty;
                                }

                                // Returning here keeps the formatting below from overwriting the
                                // label.
                                return true;
                            }
                        }
                    }
                    else if (
                    resultItem != ResultItem.SeaLevel && resultItem != ResultItem.FromXSection &&
                    resultItem != ResultItem.FromCenterPoint && resultItem != ResultItem.FromCenterLine
                    && (double)data > 999.999)
                    {
                        //表示値が1000mm以上の場合は「行き過ぎています」と表示する
                        var listItem = Find(list, resultItem);
                        if (listItem != null)
                        {
                            listItem.TextData = Resources.OverrangeString;
                            listItem.TextSub = string.Empty;
                        }

                        // For example, a HeightDifference of 1000.0 exceeds 999.999 and shows the
                        // over-range text, while a SeaLevel of 1000.0 is formatted normally.
                        return true;
                    }
                }

                var roundDist = RoundCalc.Round(data);
                // When a sign word will carry the direction, the shown number is made absolute.
                // For example, a rounded -0.125 on an InOut item is shown as 0.125, and the word
                // comes from the still-signed roundDist.
                var dist = resultSign == ResultSign.None ? roundDist : (Distance)System.Math.Abs((double)roundDist);

                var resultItemVo = Find(list, resultItem);
                if (resultItemVo != null)
                {
                    //結果テキスト
                    resultItemVo.TextData = AppResources.ToString(dist);

                    //サイン
                    if (resultSign != ResultSign.None)
                    {
                        var signWord = string.Empty;
                        // Empty and zero values get no direction word, but the space below is
                        // still appended.
                        if (dist != Distance.DataEmpty && dist != 0)
                        {
                            signWord = GetTextSub(roundDist, resultSign);
                        }
                        resultItemVo.TextData = resultItemVo.TextData + " " + signWord;
                    }
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first row whose tag equals the type, or null when there is none or the list
        /// is null. Every row must carry a SelectItemData holding a ResultItem, or the unboxing
        /// cast throws.
        /// </summary>
        public static BaseViewObject Find(List<BaseViewObject> list, ResultItem type)
        {
            if (list != null) return list.Find(input => (ResultItem)input.SelectItemData.Data == type);
            return null;
        }

        /// <summary>
        /// Takes the composed points at dataHandle and dataHandle + 1 as the two ends of the line.
        /// It returns null when the section is missing, the handle is negative or either point is
        /// not found.
        /// </summary>
        private static XSectionLineInfo CalcXSectionLineInfo(XSection xSection, int dataHandle)
        {
            XSectionLineInfo lineInfo = null;
            if (xSection != null && dataHandle >= 0)
            {
                var pt1 = Util.Find(xSection.ComposedPoints, dataHandle);
                var pt2 = Util.Find(xSection.ComposedPoints, dataHandle + 1);

                if (pt1 != null && pt2 != null)
                {
                    // When the first point is on the left, the two points are passed in swapped
                    // order.
                    if (pt1.LocationType == LocationType.Left)
                    {
                        lineInfo = XSectionCadControl.CalcXSectionLineInfo(pt2, pt1);
                    }
                    else
                    {
                        lineInfo = XSectionCadControl.CalcXSectionLineInfo(pt1, pt2);
                    }
                }
            }

            return lineInfo;
        }

        /// <summary>
        /// Zero and positive values count as one direction and negative values as the other. With
        /// UpdateResultListMain's input, a rounded 0.250 on an UpDown item gives the Lower label
        /// and -0.250 gives Upper. A sign with no case here, such as None, gives an empty string.
        /// </summary>
        internal static string GetTextSub(Distance roundDist, ResultSign resultSign)
        {
            var isBan = (roundDist < 0 ? false : true);

            switch (resultSign)
            {
                case ResultSign.BehindFront:
                    if (isBan) return Resources.DataEditFormCtrl_Back;
                    return Resources.DataEditFormCtrl_Front;
                case ResultSign.InOut:
                    if (isBan) return Resources.BatterRailLabel_Out;
                    return Resources.BatterRailLabel_In;
                case ResultSign.UpDown:
                    if (isBan) return Resources.BatterRailLabel_Lower;
                    return Resources.BatterRailLabel_Upper;
            }

            return string.Empty;
        }

        public ViewDetail ViewRoadName { get; set; }

        /// <summary>
        /// The properties are copied into locals so they can be passed by ref, and are written back
        /// last. SelectItem runs before that write-back, so it reads and sets ResultItem on the
        /// instance held before the calculation.
        /// </summary>
        public void CalcAll(XSection xSection)
        {
            var batterRailData = this.BatterRailData;
            var batterRailSelectData = this.BatterRailSelectData;
            CalcBatterRailParameter(this.DataCenter, xSection, ref batterRailData, ref batterRailSelectData);

            UpdateResultList(xSection, batterRailData, batterRailSelectData);
            SelectItem();

            this.BatterRailData = batterRailData;
            this.BatterRailSelectData = batterRailSelectData;
        }

        /// <summary>
        /// Highlights the row matching the stored ResultItem. When no row matches, both calls
        /// ignore the null, so the stored item and the current highlight stay as they were.
        /// </summary>
        private void SelectItem()
        {
            var viewObject = Find(ViewList, this.BatterRailData.ResultItem);
            this.SetResultItem(viewObject);
            this.SetBackColor(viewObject);
        }

        /// <summary>
        /// Records the tapped row's tag as the highlighted result; it ignores a null row or a row
        /// without SelectItemData.
        /// </summary>
        public void SetResultItem(BaseViewObject input)
        {
            if (input != null && input.SelectItemData != null)
            {
                var selectResultItem = (ResultItem)input.SelectItemData.Data;
                this.BatterRailData.ResultItem = selectResultItem;
            }
        }

        /// <summary>
        /// Colours the given row light blue and clears the colour of every other row in ViewList; a
        /// null row leaves all colours unchanged.
        /// </summary>
        public void SetBackColor(BaseViewObject input)
        {
            if (input != null)
            {
                foreach (var inputS in this.ViewList)
                {
                    inputS.BackColor = inputS == input ? Color.LightBlue : Color.Empty;
                }
            }
        }

        /// <summary>
        /// Logs through the static overload using this view's data centre and results.
        /// </summary>
        public bool LogBatterRail(XSection xSection)
        {
            return LogBatterRail(this.DataCenter, xSection, this.BatterRailData);
        }

        /// <summary>
        /// Returns false without a message when any argument is null, and with a warning when the
        /// raw data holds no measurement. Otherwise it writes a header record holding the method,
        /// the section name and, for a user cross-section only, the measured coordinate. It then
        /// writes a child record of the raw data and ten results with empty text, shows a
        /// confirmation and returns true.
        /// </summary>
        internal static bool LogBatterRail(DataCenter dataCenter, XSection xSection, BatterRailData batterRailData)
        {
            if (dataCenter != null && xSection != null && batterRailData != null)
            {
                if (!IsMeasured(batterRailData.RawData))
                {
                    // 出力データがないときはログ出力不可とする
                    MesBox.ShowWarning(Resources.CommonMessage_NoMeasurePoint);
                    return false;
                }

                // MAを呼び出した単位でログをとる
                var logWriter = new LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);
                // LogStart and LogEnd bracket the header attributes; the child record is written
                // after LogEnd.
                logWriter.LogStart(TagNo.BatterRailCalc);

                // 法面肩選択
                logWriter.LogOutAtrb(AtrNo.SvFrm_SecSelection, (int)batterRailData.BatterRailType);

                //設計図名
                logWriter.LogOutValue<string>(AtrNo.SvXSec_XSectionName, xSection.Name);

                // 設計図確認
                if (batterRailData.BatterRailType == BatterRailData.BatterRailDefMethod.UserXSection)
                {
                    logWriter.LogOutCoord(null, batterRailData.UserXSectionMeasureCoordinate);
                }

                logWriter.LogEnd();

                // 結果出力
                BaseRawData rawData = batterRailData.RawData;
                Distance fromXSection = batterRailData.FromXSection;
                Distance heightDifference = batterRailData.HeightDifference;
                Distance horizontalDifference = batterRailData.HorizontalDifference;
                Distance perpendicularDiffernece = batterRailData.PerpendicularDiffernece;
                Distance fromCenterPoint = batterRailData.FromCenterPoint;
                Distance fromCenterLine = batterRailData.FromCenterLine;
                Distance seaLevel = batterRailData.SeaLevel;

                Distance measurePointSlopeLength = batterRailData.MeasurePointSlopeLength;
                Distance heightStartPoint = batterRailData.HeightStartPoint;
                Distance horizontalStartPoint = batterRailData.HorizontalStartPoint;
                // The text field of the child record is always logged empty here.
                string text = string.Empty;

                logWriter.LogChildStkRail(
                rawData,
                fromXSection,
                heightDifference,
                horizontalDifference,
                perpendicularDiffernece,
                fromCenterPoint,
                fromCenterLine,
                seaLevel,
                measurePointSlopeLength,
                heightStartPoint,
                horizontalStartPoint,
                text,
                dataCenter);

                //ログ出力成功
                MesBox.ShowRecordLogMessage();
                return true;
            }
            return false;
        }

        /// <summary>
        /// A total station reading counts as measured when it has a slope distance, and a GNSS
        /// reading when it is not empty. Any other type, or null, counts as unmeasured.
        /// </summary>
        private static bool IsMeasured(BaseRawData rawData)
        {
            var tsRawData = rawData as TSRawData;
            if (tsRawData != null)
            {
                return tsRawData.SlopeDistance.HasValue;
            }
            var gnssRawData = rawData as GNSSRawData;
            if (gnssRawData != null)
            {
                return gnssRawData.IsEmpty == false;
            }
            return false;
        }

        #region BaseView

        /// <summary>
        /// ViewList must already be non-null, as the constructor ensures, or Clear throws. The rows
        /// are added to that same list, in enum order and with empty data text until
        /// UpdateResultListMain fills them.
        /// </summary>
        public override void OnInitialzeView()
        {
            // 削除
            var list = this.ViewList;
            list.Clear();

            AdList(Resources.CommonRoad_DiffXSection, string.Empty, ResultItem.FromXSection, ref list);
            AdList(Resources.BatterRailLabel_HorizontalDiffernece, string.Empty, ResultItem.HorizontalDiffernece, ref list);
            AdList(Resources.BatterRailLabel_HeightDifference, string.Empty, ResultItem.HeightDifference, ref list);
            AdList(Resources.BatterRailLabel_PerpendicularDiffernece, string.Empty, ResultItem.PerpendicularDiffernece, ref list);
            AdList(Resources.BatterRailLabel_MeasurePointSlopeLength, string.Empty, ResultItem.MeasurePointSlopeLength, ref list);
            AdList(Resources.BatterRailLabel_HeightStartPoint, string.Empty, ResultItem.HeightStartPoint, ref list);
            AdList(Resources.BatterRailLabel_HorizontalStartPoint, string.Empty, ResultItem.HorizontalStartPoint, ref list);
            AdList(Resources.BatterRailLabel_SeaLevel, string.Empty, ResultItem.SeaLevel, ref list);
            AdList(Resources.CommonRoad_Width_FromCenterPoint, string.Empty, ResultItem.FromCenterPoint, ref list);
            AdList(Resources.CommonRoad_CLWidth, string.Empty, ResultItem.FromCenterLine, ref list);
            AdList(Resources.BatterRailLabel_SlopeGradient, string.Empty, ResultItem.SlopeGradient, ref list);
            AdList(Resources.BatterRailLabel_SlopeGradientRatio, string.Empty, ResultItem.SlopeGradientRatio, ref list);
            AdList(Resources.BatterRailLabel_SlopeLength, string.Empty, ResultItem.SlopeLength, ref list);
            AdList(Resources.BatterRailLabel_HorizontalWidth, string.Empty, ResultItem.HorizontalWidth, ref list);
            AdList(Resources.BatterRailLabel_VerticalHeight, string.Empty, ResultItem.VerticalHeight, ref list);
        }

        /// <summary>
        /// Tags the new row with its ResultItem so Find can locate it, and allocates a list only
        /// when the given one is null. It always returns true.
        /// </summary>
        private static bool AdList(string titleText, string text, ResultItem resultItem, ref List<BaseViewObject> list)
        {
            var view = new ViewDetail(titleText, text);
            if (list == null) list = new List<BaseViewObject>();

            view.SelectItemData = new SelectItemData();
            view.SelectItemData.Data = resultItem;
            view.ViewControlType = ViewControlType.Detail;

            list.Add(view);
            return true;
        }

        #endregion
    }

    /// <summary>
    /// Holds the results of one calculation, and Clear resets every result to DataEmpty. Measured
    /// becomes true only through SetMeasuredCoordinate and false only through Clear.
    /// </summary>
    public class BatterRailData
    {
        /// <summary>
        /// Registry key under which the method choice is stored, so the choice is shared by every
        /// instance.
        /// </summary>
        public const string BatterRailRegKey = @"App\BatterRail";

        public BatterRailData()
        {
            this.Clear();
        }

        public bool Measured { get; private set; }

        public Coordinate MeasuredCoordinate { get; private set; }

        /// <summary>
        /// Recording a coordinate is what marks the data as measured for
        /// SetResultDistanceItemToList.
        /// </summary>
        public void SetMeasuredCoordinate(Coordinate input)
        {
            this.Measured = true;
            this.MeasuredCoordinate = input;
        }

        /// <summary>
        /// Row to highlight in the view; Clear resets it to HorizontalDiffernece.
        /// </summary>
        public BatterRailSelectDetailView.ResultItem ResultItem { get; set; }

        public SurveyCoordinate StakeoutCoordinate { get; set; }

        public bool IsUserXSection { get; set; }

        public XSection UserXSection { get; set; }

        public BaseRawData RawData { get; set; }

        public enum BatterRailDefMethod
        {
            ControlXSection,
            UserXSection,
        }

        /// <summary>
        /// Nothing is stored in the object: a missing registry value defaults to "Fixed" and gives
        /// ControlXSection, and any other stored string gives UserXSection.
        /// </summary>
        public BatterRailDefMethod BatterRailType
        {
            get
            {
                var methodSelXSectionStr = RegistryMgr.GetValue(BatterRailData.BatterRailRegKey, @"MethodSelXSection", "Fixed");
                if (methodSelXSectionStr == "Fixed")
                {
                    return BatterRailDefMethod.ControlXSection;
                }
                return BatterRailDefMethod.UserXSection;
            }
            set
            {
                var _value = value == BatterRailDefMethod.ControlXSection ? "Fixed" : "User";
                RegistryMgr.SetValue(BatterRailRegKey, @"MethodSelXSection", _value);
            }
        }

        public Coordinate UserXSectionMeasureCoordinate { get; set; }

        //計算結果
        public Distance FromXSection { get; set; }          // 設計図との違い（前後）
        public Distance HeightDifference { get; set; }      // 高低差
        public Distance HorizontalDifference { get; set; }  // 距離差（左右）
        public Distance PerpendicularDiffernece { get; set; }//垂直差

        public Distance FromCenterLine { get; set; }        //CL幅
        public Distance FromCenterPoint { get; set; }       //中心線からのオフセット
        public Distance SeaLevel { get; set; }              //海抜

        public Distance MeasurePointSlopeLength { get; set; }//計測点勾配長
        public Distance HorizontalStartPoint { get; set; }  //始点からの距離
        public Distance HeightStartPoint { get; set; }      //始点高低差

        /// <summary>
        /// Leaves StakeoutCoordinate, the user cross-section fields and the registry setting
        /// untouched.
        /// </summary>
        public void Clear()
        {
            this.FromXSection = Distance.DataEmpty;
            this.HeightDifference = Distance.DataEmpty;
            this.HorizontalDifference = Distance.DataEmpty;
            this.PerpendicularDiffernece = Distance.DataEmpty;
            this.FromCenterPoint = Distance.DataEmpty;
            this.FromCenterLine = Distance.DataEmpty;
            this.SeaLevel = Distance.DataEmpty;
            this.MeasurePointSlopeLength = Distance.DataEmpty;
            this.HeightStartPoint = Distance.DataEmpty;
            this.HorizontalStartPoint = Distance.DataEmpty;
            this.MeasuredCoordinate = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);

            this.Measured = false;

            this.RawData = null;
            this.ResultItem = BatterRailSelectDetailView.ResultItem.HorizontalDiffernece;
        }
    }

    /// <summary>
    /// Holds the selected section line and its endpoints in local coordinates. LineBase starts as
    /// In and flips with ReverseLineBase.
    /// </summary>
    public class BatterRailSelectData
    {
        public BatterRailSelectData()
        {
            this.LineBase = Line_Base.In;
        }

        public Coordinate ReflectPt_Local { get; set; }

        public Coordinate IntPtV_Local { get; set; }
        public Coordinate IntPtH_Local { get; set; }
        public Coordinate IntPtT_Local { get; set; }

        public CadLineEntity SelectedLine { get; set; }

        public Coordinate SelectedLineTip1_Local { get; set; }
        public Coordinate SelectedLineTip2_Local { get; set; }
        public Coordinate LineBaseCoord_Local { get; set; }
        public Coordinate NotLineBaseCoord_Local { get; set; }

        internal Line_Base LineBase { get; set; }

        internal enum Line_Base
        {
            In,
            Out,
        }

        /// <summary>
        /// Only drops the selected line; the coordinates and LineBase are kept.
        /// </summary>
        public void Clear()
        {
            SelectedLine = null;
        }

        /// <summary>
        /// The stored base endpoints do not change until GetLineBasePoint runs again.
        /// </summary>
        public void ReverseLineBase()
        {
            this.LineBase = this.LineBase == Line_Base.In ? Line_Base.Out : Line_Base.In;
        }

        /// <summary>
        /// Stores both tips and recomputes which is the base endpoint under the current LineBase.
        /// Both tips must be non-null, because the choice reads their E values.
        /// </summary>
        public void GetLineBasePoint(Coordinate selectedLineTip1_Local, Coordinate selectedLineTip2_Local)
        {
            this.SelectedLineTip1_Local = selectedLineTip1_Local;
            this.SelectedLineTip2_Local = selectedLineTip2_Local;
            var lineBaseCoord_Local = this.LineBaseCoord_Local;
            var notLineBaseCoord_Local = this.NotLineBaseCoord_Local;

            this.GetLineBasePointMain(selectedLineTip1_Local, selectedLineTip2_Local, ref lineBaseCoord_Local, ref notLineBaseCoord_Local);

            this.LineBaseCoord_Local = lineBaseCoord_Local;
            this.NotLineBaseCoord_Local = notLineBaseCoord_Local;
        }

        /// <summary>
        /// 線分の線分基準端点と線分基準外端点を取得する
        /// </summary>
        /// <param name="lineBaseCoord_Local">線分基準端点</param>
        /// <param name="notLineBaseCoord_Local">線分基準外端点</param>
        private void GetLineBasePointMain(Coordinate selectedLineTip1_Local, Coordinate selectedLineTip2_Local, ref Coordinate lineBaseCoord_Local, ref Coordinate notLineBaseCoord_Local)
        {
            lineBaseCoord_Local = GetLineBasePointCore(selectedLineTip1_Local, selectedLineTip2_Local, this.LineBase);
            // The other endpoint is tip2 when the base compares equal to tip1 under Coordinate's
            // ==, otherwise tip1.
            notLineBaseCoord_Local = lineBaseCoord_Local == selectedLineTip1_Local ? selectedLineTip2_Local : selectedLineTip1_Local;
        }

        /// <summary>
        /// Picks by the sign of tip1's E and by which tip has the smaller E, so when both tips lie
        /// on the same side In picks the tip nearer E = 0. For example, with E = 2.0 and 5.0 In
        /// gives 2.0, and with tip1 at -2.0 and tip2 at -5.0 In gives -2.0. Out gives the other
        /// tip, and with equal E values In gives tip2 when E is zero or above and tip1 below zero.
        /// </summary>
        private static Coordinate GetLineBasePointCore(Coordinate selectedLineTip1_Local, Coordinate selectedLineTip2_Local, Line_Base lineBase)
        {
            if ((double)selectedLineTip1_Local.E >= 0)
            {
                //正方向の場合
                if (selectedLineTip1_Local.E < selectedLineTip2_Local.E)
                {
                    if (lineBase == Line_Base.In)
                    {
                        return selectedLineTip1_Local;
                    }
                    return selectedLineTip2_Local;
                }

                if (lineBase == Line_Base.In)
                {
                    return selectedLineTip2_Local;
                }
                return selectedLineTip1_Local;
            }
            else
            {
                //負方向の場合
                if (selectedLineTip1_Local.E < selectedLineTip2_Local.E)
                {
                    if (lineBase == Line_Base.In)
                    {
                        return selectedLineTip2_Local;
                    }
                    return selectedLineTip1_Local;
                }

                if (lineBase == Line_Base.In)
                {
                    return selectedLineTip1_Local;
                }
                return selectedLineTip2_Local;
            }
        }
    }
}
