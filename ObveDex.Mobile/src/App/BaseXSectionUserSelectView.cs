/*
 * Lets the user name a cross section by a center-line point name, by a measured raw observation or
 * by a cumulative distance, and computes the planned section there with
 * XSectionControlEx.CalcXSection. The typed name field keeps a history stack, and names the view
 * puts into it carry a trailing '+', which is stripped before lookup. CheckInputData turns the
 * name into a single center-line position, checks that it lies on the horizontal alignment and
 * then computes the section, returning true, false, or null when the name matches several points.
 * Successful paths store their section in UserXSection for callers to read.
 */
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 基底座標・断面ユーザ指定
    /// </summary>
    public class BaseXSectionUserSelectView : BaseReferencePositionView
    {
        /// <summary>
        /// Initialize reads only its parameter, so it runs before the DataCenter property is
        /// assigned.
        /// </summary>
        public BaseXSectionUserSelectView(DataCenter dataCenter)
        {
            Initialize(dataCenter);
            this.DataCenter = dataCenter;
        }

        /// <summary>
        /// 現場設定
        /// </summary>
        protected DataCenter DataCenter { get; set; }

        /// <summary>
        /// コンポーネント初期化
        /// </summary>
        private void Initialize(DataCenter dataCenter)
        {
            // 基盤
            ViewList = new List<BaseViewObject>();

            // 基本設定
            LayoutType = Common.LayoutType.Normal;
            ViewTitle = Properties.Resources.RoadManagerXSection_Select;

            // ユーザ指定
            ViewXSectionName = new ViewString();
            ViewXSectionName.TextMain = Properties.Resources.CommonDetail_UserXSectionName;
            // 詳細 ： ラグナミドロップダウンメニューアイコン
            ViewXSectionName.ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);
            // スタックフォルダパス取得
            ViewXSectionName.StackPath = StackTool.GetStackPath(dataCenter, @"XSection\XSectionUser");
            ViewList.Add(ViewXSectionName);
        }

        /// <summary>
        /// ユーザー断面
        /// </summary>
        public XSection UserXSection { get; set; }

        /// <summary>
        /// 名前
        /// </summary>
        public ViewString ViewXSectionName { get; protected set; }

        /// <summary>
        /// 入力チェック
        /// </summary>
        public bool? CheckInputData()
        {
            // This starting instance is what UserXSection receives if the check stops before a
            // section is computed; UserXSection is overwritten on every call whatever the result,
            // so callers must check the return value first.
            XSection xSection = new XSection();
            var result = CheckInputDataMain(this.DataCenter, this.ViewXSectionName.Item, ref xSection);
            this.UserXSection = xSection;
            return result;
        }

        /// <summary>
        /// 入力チェック
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <returns>成功可否</returns>
        private static bool? CheckInputDataMain(DataCenter dataCenter, string centerPointName, ref XSection xSection)
        {
            // An empty name gives a warning and false, so GetCenterName below always gets a
            // non-empty string.
            if (string.IsNullOrEmpty(centerPointName))
            {
                MesBox.ShowWarning(Properties.Resources.CommonMessage_NoNumber);
                return false;
            }

            // 末尾のプラス削除
            centerPointName = GetCenterName(centerPointName);
            RoadPosition centerPoint;
            // A null result means the name matches more than one point and is passed straight back
            // so the caller can handle the duplicate; false is returned as is.
            var flag = CalcRoadPositionForDupulicate(dataCenter, centerPointName, Properties.Resources.CommonMessage_NoAddDist, out centerPoint);
            if (flag != true)
            {
                return flag;
            }

            xSection = new XSection();
            // A bend result is reported on its own because it has a dedicated warning; any other
            // failure status is handled by the check below.
            var calcResult = XSectionControlEx.CalcXSection(dataCenter,
                centerPoint.CumulativeDist, xSection,
                dataCenter.XSectType);
            if (calcResult == CalcResultStatus.Bend)
            {
                MesBox.ShowWarning(Properties.Resources.CommonMessage_CannotCalcXSectionBecauseOfBend);
                return false;
            }
            // CalcXSection fills the instance it is given, so a failure status or a missing
            // section is reported as no section data.
            if (calcResult != CalcResultStatus.OK || xSection == null)
            {
                MesBox.ShowWarning(Properties.Resources.CommonMessage_NoXSectionData);
                return false;
            }
            xSection.ComposedPoints.Find(0);

            return true;
        }

        /// <summary>
        /// 計算基底点の計算側対応版
        /// </summary>
        public static bool? CalcRoadPositionForDupulicate(DataCenter dataCenter, string centerName, string message, out RoadPosition point)
        {
            // point stays null on every path except a single match whose coordinate is computed.
            point = null;
            if (dataCenter == null || string.IsNullOrEmpty(centerName))
            {
                // A missing DataCenter or an empty name returns false without any warning.
                return false;
            }

            // 中心線の名前で点を取得する
            List<RoadPosition> list = RoadUtility.GetNumberPointOnCenterLineDuplicate(dataCenter, centerName);
            RoadPosition first = list.Find(0);
            if (first == null)
            {
                // 取得できなかった場合は不正なデータなので
                bool centerNameOk = CheckCenterName(dataCenter, centerName);
                // When the name's distance is outside the alignment, CheckCenterName has already
                // shown the range warning, so the generic message is skipped.
                if (centerNameOk == false)
                {
                    return false;
                }

                if (string.IsNullOrEmpty(message) == false)
                {
                    MesBox.ShowWarning(message);
                }
                return false;
            }
            else
            {
                // Exactly one match is range-checked and then turned into a center-line
                // coordinate; two or more matches return null and leave point null.
                if (list.Count == 1)
                {
                    bool inRange = CheckCenterNameCumulativeDist(dataCenter, first.CumulativeDist);
                    if (inRange == false)
                    {
                        return false;
                    }

                    // 取得できた場合
                    return CalcRoadPosition(dataCenter, first.CumulativeDist, message, out point);
                }
                else
                {
                    // 重複データの場合
                    return null;
                }
            }
        }

        /// <summary>
        /// 中心線の名前の確認
        /// </summary>
        private static bool CheckCenterName(DataCenter dataCenter, string centerPointName)
        {
            RoadPointName rpName = new RoadPointName(dataCenter);
            // When ToString gives an empty string for the name, the point is read from the
            // database with GetNumberPoint_FromDB before its cumulative distance is range-checked.
            if (rpName.ToString(centerPointName) == string.Empty)
            {
                rpName.GetNumberPoint_FromDB(dataCenter, centerPointName);
            }
            return CheckCenterNameCumulativeDist(dataCenter, rpName.CumulativeDist);
        }

        /// <summary>
        /// 中心線の名前の距離の確認
        /// </summary>
        private static bool CheckCenterNameCumulativeDist(DataCenter dataCenter, Distance cumulativeDist)
        {
            Distance start = dataCenter.Horizontal.CumulativeDist;
            Distance end = dataCenter.Horizontal.CumulativeDist + dataCenter.Horizontal.Length;
            // Both bound failures show this one message, which names the start and end of the
            // accepted range.
            string mes = string.Format(Properties.Resources.CommonMessage_CumulativeOverRange, AppResources.ToString(start), AppResources.ToString(end));
            // The range is the horizontal alignment from its start distance to start plus length.
            // For example, start 100 and length 250 accept 100 to 350. The lower bound uses a
            // plain comparison, while the upper bound uses RoundCalc so rounding noise at the end
            // does not reject the last point. The end is first rounded to 0.1 mm as
            // RoadCalculator.SearchPoint rounds the chainages it finds (EP at 237.11846 comes as
            // 237.1185), so the 1 mm rounding meets the same value on both sides.
            if ((double)cumulativeDist < (double)dataCenter.Horizontal.CumulativeDist)
            {
                MesBox.ShowWarning(mes);
                return false;
            }
            if (Common.RoundCalc.Compare(cumulativeDist, Distance.Round(end, DistanceUnit.Meter, 0.0001)) == 1)
            {
                MesBox.ShowWarning(mes);
                return false;
            }
            return true;
        }

        private static bool CalcRoadPosition(DataCenter dataCenter, Distance cumulativeDist, string message, out RoadPosition position)
        {
            // An offset of 0 asks for the point on the center line itself at this chainage; a null
            // result gives the optional warning and false.
            position = RoadCalc.CalcCoordinate(dataCenter, cumulativeDist, (Distance)0d);
            if (position == null)
            {
                if (string.IsNullOrEmpty(message) == false)
                {
                    MesBox.ShowWarning(message);
                }
                return false;
            }
            return true;
        }


        /// <summary>
        /// 中心杭のプラスを消す
        /// </summary>
        protected static string GetCenterName(string centerPointName)
        {
            // Only one trailing '+' is removed: "No.3+" becomes "No.3", "No.3+5" is unchanged, and
            // an empty string gives index -1 and comes back as is.
            string result = centerPointName;

            // 末尾のプラスを削除
            int index = result.Length - 1;
            if ((0 <= index) && (index < result.Length))
            {
                if (result[index] == '+')
                {
                    result = result.Remove(index, 1);
                }
            }
            return result;
        }

        #region GetCenterNameFromRawData

        /// <summary>
        /// RawDataから中心杭Noの取得
        /// </summary>
        public XSection GetCenterNameFromRawData(BaseRawData rawData)
        {
            XSection xSectionUser = new XSection();
            // A null DataCenter or raw data gives a null coordinate, which CalcXSectionMain
            // rejects without a warning.
            SurveyCoordinate coord = GetTargetCoordinate(this.DataCenter, rawData);
            if (CalcXSectionMain(this.DataCenter, coord, ref xSectionUser))
            {
                // UserXSection changes only on success; on failure it keeps its previous value and
                // null is returned.
                UserXSection = xSectionUser;
                return xSectionUser;
            }
            return null;
        }
        private static SurveyCoordinate GetTargetCoordinate(DataCenter dataCenter, BaseRawData rawData)
        {
            if (dataCenter != null
                && rawData != null)
            {
                return new SurveyCoordinate(dataCenter.GetTargetCoordinate(rawData, false));
            }
            return null;
        }
        private static bool CalcXSectionMain(DataCenter dataCenter, SurveyCoordinate coord, ref XSection xSection)
        {
            // A missing DataCenter, current station or coordinate returns false silently; warnings
            // appear only when the calculation runs and fails, with Bend getting its own message.
            if (dataCenter != null
                && dataCenter.CurrentStation != null
                && coord != null)
            {
                var result = CalcXSectionCore(dataCenter, coord.Coordinate, ref xSection);
                if (result != CalcResultStatus.OK)
                {
                    if (result == CalcResultStatus.Bend)
                    {
                        MesBox.ShowWarning(Properties.Resources.CommonMessage_CannotCalcXSectionBecauseOfBend);
                    }
                    else
                    {
                        MesBox.ShowWarning(Properties.Resources.CommonMessage_CannotCalcXSection);
                    }
                    return false;
                }
                return true;
            }
            return false;
        }
        private static CalcResultStatus CalcXSectionCore(DataCenter dataCenter, Coordinate coord, ref XSection xSection)
        {
            if (dataCenter != null)
            {
                // CalcAsBuilt turns the coordinate into a road position whose cumulative distance
                // locates the section; a null position gives Fail. A new XSection replaces the
                // caller's instance before CalcXSection fills it.
                var position = RoadCalc.CalcAsBuilt(dataCenter, coord);
                if (position != null)
                {
                    xSection = new XSection();
                    return XSectionControlEx.CalcXSection(dataCenter, position.CumulativeDist, xSection, dataCenter.XSectType);
                }
            }
            return CalcResultStatus.Fail;
        }
        public void SetCoordinate(SurveyCoordinate coord)
        {
            // The point name gets a trailing '+', the same marker GetCenterName strips in
            // CheckInputData.
            this.ViewXSectionName.Item = AddPlus(coord.PointName);
        }

        /// <summary>
        /// +を追加
        /// </summary>
        private static string AddPlus(string input)
        {
            // Split length minus one is the number of '+' characters, so only a name with none
            // gets one appended: "No.3" becomes "No.3+" while "No.3+5" is left alone.
            if (input.Split('+').Length - 1 == 0)
            {
                return input += '+';
            }
            return input;
        }
        #endregion GetCenterNameFromRawData

        #region selected XSection

        /// <summary>
        /// ユーザー断面の設定
        /// </summary>
        public void SetUserXSection(XSection xSection)
        {
            // A null section clears the name field but leaves UserXSection unchanged.
            if (xSection != null)
            {
                this.UserXSection = xSection;
                this.ViewXSectionName.Item = AddPlus(xSection.Name);
            }
            else
            {
                this.ViewXSectionName.Item = string.Empty;
            }
        }

        /// <summary>
        /// 計画断面表示
        /// </summary>
        public XSection GetXSectionUserFromCumulativeDist(Distance cumulativeDist)
        {
            XSection xSectionUser = new XSection();
            // On success the section at this chainage becomes UserXSection; on failure a warning
            // has been shown and null is returned.
            if (CalcXSectionMain(this.DataCenter, cumulativeDist, ref xSectionUser))
            {
                this.UserXSection = xSectionUser;
                return xSectionUser;
            }
            return null;
        }
        private static bool CalcXSectionMain(DataCenter dataCenter, Distance cumulativeDist, ref XSection xSection)
        {
            // This overload fills the given instance in place, whereas the coordinate path
            // replaces it with a new one first.
            var result = XSectionControlEx.CalcXSection(dataCenter, cumulativeDist, xSection, dataCenter.XSectType);
            if (result != CalcResultStatus.OK)
            {
                if (result == CalcResultStatus.Bend)
                {
                    MesBox.ShowWarning(Properties.Resources.CommonMessage_CannotCalcXSectionBecauseOfBend);
                }
                else
                {
                    MesBox.ShowWarning(Properties.Resources.CommonMessage_CannotCalcXSection);
                }
                return false;
            }
            return true;
        }
        #endregion selected XSection
       
        #region BaseView

        /// <summary>
        /// 初期化時の呼出し
        /// </summary>
        public override void OnInitialzeView()
        {
        }

        /// <summary>
        /// 初期化時の呼出し
        /// </summary>
        public override void OnGetViewData()
        {
        }

        /// <summary>
        /// ： メインオプションアイテム : 基本。
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                List<SelectItemData> list = new List<SelectItemData>();
                // A new list holding the single road-select entry is built on each read.
                SelectItemData.AddMenuItem(Properties.Resources.MainMenu_Job_RoadSelect, OptionMenuItem.RoadSelect, ref list);
                return list;
            }
        }

        /// <summary>
        /// オプション メニュー アイテムの列挙
        /// </summary>
        public enum OptionMenuItem
        {
            RoadSelect,
            /// <summary>
            /// SELECT_ROAD has the same value as RoadSelect, so both names select the same entry.
            /// </summary>
            SELECT_ROAD = RoadSelect,
        }

        /// <summary>
        /// ： 追加アイテムのポップアップ メニュー : 基本。
        /// </summary>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                // Built fresh on each read, with entries in PopupMenuItem's order: Select, then
                // Measure.
                List<SelectItemData> list = new List<SelectItemData>();
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_ElementCoordSelect, PopupMenuItem.Select, ref list);
                SelectItemData.AddMenuItem(Properties.Resources.CommonmenuItem_MeasureXSection, PopupMenuItem.Measure, ref list);
                return list;
            }
        }

        /// <summary>
        /// メニューの高度な項目の列挙
        /// </summary>
        public enum PopupMenuItem
        {
            Select,  // 座標選択        
            Measure, // 観測
            /// <summary>
            /// The upper-case names are aliases with the same values as Select and Measure.
            /// </summary>
            SELECT = Select,
            MEASURE = Measure,
        }
        #endregion BaseView
    }
}
