/*
 * Builds the display labels for the list of points edited in a cross-section width survey.
 * Initialize stores the list and calls GetFWPointNum, which rebuilds FWPntID, the IDs of plain
 * foresights in list order. Foresight labels are numbers counted from the end of FWPntID, so that
 * list has to be rebuilt whenever ListAllData changes. Entries with no XMeasurePnt are poles and
 * are numbered the same way among themselves, and turning points, centers, widths and benchmarks
 * get fixed labels or TP names.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// クロス幅測量編集に使用する必要なデータクラス
    /// </summary>
    public class XSecWidthEditData : BaseLogicData
    {
        private DataCenter m_DataCenter;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XSecWidthEditData(DataCenter dataCenter)
            : base(dataCenter)
        {
            // The first DataCenter assignment also creates XMeasureControl; later assignments keep
            // it.
            this.DataCenter = dataCenter;
            this.XMeasurePnts = new XMeasurePnts();
            this.FWPntID = new List<int>();
            this.ListAllData = new List<XSecAllData>();
        }
        /// <summary>
        /// DataCenter
        /// </summary>
        internal DataCenter DataCenter
        {
            get { return m_DataCenter; }
            set
            {
                m_DataCenter = value;
                if (null == this.XMeasureControl)
                {
                    this.XMeasureControl = new XMeasureControl(value);
                }
            }
        }
        /// <summary>
        /// XMeasureControl
        /// </summary>
        internal XMeasureControl XMeasureControl { get; private set; }
        public XMeasurePnts XMeasurePnts { get; set; }
        /// <summary>
        /// XSecWidthEditParts
        /// </summary>
        public XSecWidthEditParts XSecEditParts { get; set; }
        /// <summary>
        /// フォアサイトのPntID
        /// </summary>
        private List<int> FWPntID { get; set; }
        /// <summary>
        /// リストビュー表示用
        /// </summary>
        public List<XSecAllData> ListAllData { get; set; }
        /// <summary>
        /// インスタンスを作成
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static XSecWidthEditData GetInstance(BaseLogicData input)
        {
            // Returns null both for null input and for any other BaseLogicData type.
            if (null == input)
            {
                return null;
            }
            return input as XSecWidthEditData;
        }
        /// <summary>
        /// フォアサイトの個数を取得
        /// </summary>
        public int GetFWPointNum()
        {
            // The list is cleared first so repeated calls do not pile up IDs; the count returned
            // equals FWPntID.Count.
            FWPntID.Clear();

            int i = 0;
            foreach (var obj in this.ListAllData)
            {
                // Entries without XMeasurePnt are poles and are skipped.
                if (null != obj.XMeasurePnt)
                {
                    if (!obj.XMeasurePnt.BackSight)
                    {
                        // フォアサイトを0から割り振って、リストにPntIDをつめる
                        if (obj.XMeasurePnt.TPNumber == -1
                            && obj.XMeasurePnt.PointType != (int)XSectionBSPoint.BenchMark)
                        {
                            this.FWPntID.Add(obj.XMeasurePnt.XMeasurePntID);
                            i++;
                        }
                    }
                }
            }

            return i;
        }
        /// <summary>
        /// ListAllDataを初期化する
        /// </summary>
        /// <param name="listAllData"></param>
        public void Initialize(List<XSecAllData> listAllData)
        {
            this.ListAllData = listAllData;
            this.GetFWPointNum();
        }
        /// <summary>
        /// 測線のリスト表示文字列作成
        /// </summary>
        /// <param name="pnt"></param>
        /// <returns></returns>
        public string ToStringFW(XMeasurePnt pnt)
        {
            switch (pnt.PointType)
            {
                case (int)XSectionPointType.Regular:
                    // Regular points get the continuous label when NoSortFlag is set.
                    return pnt.NoSortFlag
                        ? Properties.Resources.SurveyXSectionWidth_PointTypeContinious
                        : Properties.Resources.SurveyXSectionWidth_PointTypeRegular;
                case (int)XSectionPointType.TurningPoint:
                    // A turning point whose TPNumber equals XSecWidthCalc.Center is shown as the
                    // center.
                    return pnt.TPNumber == XSecWidthCalc.Center
                        ? Properties.Resources.SurveyXSectionWidth_PointTypeCenter
                        : Properties.Resources.SurveyXSectionWidth_PointTypeTurningPoint;
                case (int)XSectionBSPoint.BenchMark:
                    return Properties.Resources.SurveyXSectionWidth_PointTypeBenchMark;
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// [BS]基準点
        /// </summary>
        /// <param name="pnt"></param>
        /// <returns></returns>
        public string ToStringBSRefPoint(XMeasurePnt pnt, bool getType = false)
        {
            switch (pnt.PointType)
            {
                case (int)XSectionBSPoint.BenchMark:
                    return Properties.Resources.SurveyXSectionWidth_PointTypeBenchMark;
                case (int)XSectionBSPoint.Center:
                    return Properties.Resources.SurveyXSectionWidth_PointTypeCenter;
                case (int)XSectionPointType.Regular:
                    return Properties.Resources.SurveyXSectionWidth_PointTypeRegular;
                case (int)XSectionBSPoint.Prev:
                    // getType asks for the kind of reference; otherwise Prev shows the parent's
                    // foresight number and a turning point its TP name.
                    return getType
                        ? Properties.Resources.SurveyXSectionWidth_PointTypePrev
                        : ToStringBSRefPoint(pnt.ParentID);
                case (int)XSectionPointType.TurningPoint:
                    return getType
                        ? Properties.Resources.SurveyXSectionWidth_PointTypeTurningPoint
                        : XSecWidthCalc.GetTPName(pnt);
                case (int)XSectionBSPoint.Width:
                    return Properties.Resources.SurveyXSectionWidth_PointTypeWidth;
                default:
                    return string.Empty;
            }
        }
        private string ToStringBSRefPoint(int? parentID)
        {
            int i = 0;
            foreach (var pnt in FWPntID)
            {
                // parentID must have a value, as .Value throws InvalidOperationException on null;
                // with FWPntID [11, 12, 13], parent 11 gives "3" and 13 gives "1", and an ID not
                // found gives an empty string.
                if (parentID.Value == pnt)
                {
                    return (FWPntID.Count - i).ToString();
                }
                i++;
            }
            return string.Empty;
        }
        /// <summary>
        /// フォアサイトのリスト表示文字列作成
        /// </summary>
        /// <param name="id"></param>
        public string ToStringFW(int id)
        {
            int index = FWPntID.FindIndex(input => { return input == id; });
            // Foresights are numbered from the end of the list, as in the parent lookup.
            if (-1 != index)
            {
                return (FWPntID.Count - index).ToString();
            }

            var list = this.ListAllData;
            if (null != list)
            {
                XSecAllData data = list.Find(input => { return FindIDFilter(input, id); });
                if (null != data)
                {
                    // PointType is tested as flags in the order center, turning point, width; any
                    // other type falls through to an empty string.
                    if ((data.XMeasurePnt.PointType & (int)XSectionBSPoint.Center) == (int)XSectionBSPoint.Center)
                    {
                        return Properties.Resources.SurveyXSectionWidth_PointTypeCenter;
                    }
                    else if ((data.XMeasurePnt.PointType & (int)XSectionPointType.TurningPoint) == (int)XSectionPointType.TurningPoint)
                    {
                        // This search matches on PntID while the one above used XMeasurePntID; if
                        // it finds nothing, the entry found above is used.
                        var temp = list.Find(input => { return null != input.XMeasurePnt && input.PntID == id; });
                        return XSecWidthCalc.GetTPName((temp ?? data).XMeasurePnt);
                    }
                    else if ((data.XMeasurePnt.PointType & (int)XSectionBSPoint.Width) == (int)XSectionBSPoint.Width)
                    {
                        return Properties.Resources.SurveyXSectionWidth_PointTypeWidth;
                    }
                }
            }

            return string.Empty;
        }
        /// <summary>
        /// 比較関数(fw)
        /// </summary>
        /// <param name="input"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private static bool FindIDFilter(XSecAllData input, int id)
        {
            return null != input
                && null != input.XMeasurePnt
                && input.XMeasurePnt.XMeasurePntID == id;
        }
        /// <summary>
        /// [PO]ポール
        /// </summary>
        /// <returns></returns>
        public string ToStringPole(int id)
        {
            return ToStringPole(this.ListAllData, id);
        }
        /// <summary>
        /// [PO]ポール
        /// </summary>
        /// <returns></returns>
        public static string ToStringPole(List<XSecAllData> listAllData, int id)
        {
            if (null != listAllData)
            {
                // Poles are entries with no XMeasurePnt.
                var list = listAllData.FindAll(input => { return FindPoleFilter(input); });
                if (null != list)
                {
                    int index = list.FindIndex(input => { return input.PntID == id; });
                    // With three poles, the one at index 0 is labelled pole 3; an ID not among
                    // them gets pole 4, the next number.
                    if (0 <= index)
                    {
                        return string.Format("{0}{1}", Properties.Resources.SurveyXSectionWidth_PointTypePole, (list.Count - index));
                    }
                    else
                    {
                        return string.Format("{0}{1}", Properties.Resources.SurveyXSectionWidth_PointTypePole, (list.Count + 1));
                    }
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// 比較関数(pole)
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private static bool FindPoleFilter(XSecAllData input)
        {
            // An entry counts as a pole only when it exists and has no XMeasurePnt.
            if (null != input
                && null == input.XMeasurePnt)
            {
                return true;
            }
            return false;
        }
    }
}
