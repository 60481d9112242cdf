/*
 * Shows the detail page for one transformation point. GetData finds the KnownCoord at the
 * requested index in the logic data's TransCoordList and rebuilds the view list from it through
 * SetViewDetail. That list holds the point name, the known and observed coordinates (2D or 3D
 * depending on Is3DCalc), and then the residuals. Residuals larger than the millimetre tolerances
 * read from TransCoordPrmIO are shown in pink, except on control-job pages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ObveDex.Mobile.Common;
using static ObveDex.Mobile.Common.TransCoord;

namespace ObveDex.Mobile.App
{
    public class CoordTransPointConvertSettingView : BaseDetailView
    {
        #region コンストラクタ

        /// <summary>
        /// isControlJob turns off residual highlighting; is3DCalc selects the 3D or 2D coordinate
        /// rows and decides whether a vertical row is shown.
        /// </summary>
        public CoordTransPointConvertSettingView(DataEditCoordDetailLogic data, bool isControlJob, bool is3DCalc)
            : base(data.DataCenter, data)
        {
            // リスト作成
            this.ViewList = new List<BaseViewObject>();

            // タイトルの初期化
            this.ViewTitle = Properties.Resources.UtilityTransCoord_Title;

            LayoutType = LayoutType.Setting;

            IsControlJob = isControlJob;

            Is3DCalc = is3DCalc;
        }
        #endregion

        #region プロパティ

        private bool IsControlJob { get; set; }

        private bool Is3DCalc { get; set; }
        #endregion

        #region プロテクト

        /// <summary>
        /// Returns false when data is not a DataEditCoordDetailLogic or no item exists at index. It
        /// returns true once the item is found, even when viewList is null and nothing is filled.
        /// </summary>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            var dataObj = data as DataEditCoordDetailLogic;
            if (dataObj != null)
            {
                var coordItem = Util.Find<KnownCoord>(dataObj.TransCoordList, index);
                if (coordItem != null)
                {
                    if (viewList != null)
                    {
                        // Cleared only after a successful lookup, so a failed lookup leaves the
                        // existing rows untouched.
                        viewList.Clear();

                        var retViewList = new List<BaseViewObject>();
                        SetViewDetail(coordItem, this.IsControlJob, this.Is3DCalc, ref retViewList);
                        viewList.AddRange(retViewList);
                    }
                    return true;
                }
            }

            return false;
        }
        #endregion
        #region ローカル関数

        private static void SetViewDetail(KnownCoord pt, bool isControlJob, bool is3DCalc,
            ref List<BaseViewObject> viewList)
        {
            // Read on every call, so tolerance changes saved from the settings screen apply the
            // next time a page is built.
            TransCoordPrmIO prm = new TransCoordPrmIO();
            prm.Read();

            // 単位
            CoordinateResources resRight = new CoordinateResources();

            #region 点名
            ListTool.AddList(Util.AddBrackets(Properties.Resources.CommonDetail_PointName), pt.Kwn.PointName, ref viewList);
            #endregion
            #region 既知点
            ListTool.AddList(Properties.Resources.UtilityTransCoord_KnownPoint,
                string.Empty, ref viewList);
            if (is3DCalc == true)
            {
                ListTool.AddListVertical3D(pt.Kwn, resRight, ref viewList);
            }
            else
            {
                ListTool.AddListVertical2D(pt.Kwn, resRight, ref viewList);
            }

            ListTool.AddList(Properties.Resources.UtilityTransCoord_ObsPoint,/*観測点*/
                string.Empty, ref viewList);
            if (is3DCalc == true)
            {
                ListTool.AddListVertical3D(pt.Obs, resRight, ref viewList);
            }
            else
            {
                ListTool.AddListVertical2D(pt.Obs, resRight, ref viewList);
            }
            #endregion
            #region 残差
            ListTool.AddList(Util.AddBrackets(Properties.Resources.MsrPageTitle_StakeoutDiff)/*残差*/,
                string.Empty, ref viewList);

            // The horizontal residual row appears only for XYHConvert points; points with other
            // conversion types get no horizontal row.
            if (pt.Use == ConverType.XYHConvert)
            {
                // 水平差
                AddList(pt.SDDiff, prm.SDDiff, Properties.Resources.UtilityTransCoord_SDDiff/*水平差*/,
                    isControlJob, ref viewList);
            }

            if (is3DCalc == true)
            {
                // In 3D mode a non-NaN HOffset replaces the vertical residual row with the offset
                // value, and that row is never highlighted.
                if (double.IsNaN(pt.HOffset) == false)
                {
                    //COARSE VERTICALによるオフセット値
                    ListTool.AddList(Properties.Resources.UtilityTransCoord_HOffset,
                       AppResources.ToString((Distance)pt.HOffset), ref viewList);
                }
                else
                {
                    AddList(pt.HDiff, prm.HDiff, Properties.Resources.UtilityTransCoord_HDiff,/*垂直差*/
                        isControlJob, ref viewList);
                }
            }
            #endregion
        }

        /// <summary>
        /// A NaN input is shown as the empty-value resource text and is never coloured, because
        /// SetViewColor returns early for NaN.
        /// </summary>
        private static void AddList(double input, int range, string title, bool isControlJob, ref List<BaseViewObject> viewList)
        {
            // 値
            var data = double.IsNaN(input) ? Properties.Resources.UtilityTransCoord_Empty : AppResources.ToString((Distance)input);

            var viewData = new ViewDetail(title, data);

            if (isControlJob == false)
            {
                SetViewColor(input, range, ref viewData);
            }

            viewList.Add(viewData);
        }

        private static void SetViewColor(double val, int limit, ref ViewDetail obj)
        {
            if (obj == null)
            {
                return;
            }

            // A limit of 0 turns highlighting off completely.
            if (double.IsNaN(val) || limit == 0)
            {
                return;
            }

            // The value is multiplied by 1000 before it is compared with the millimetre limit, and
            // only a strictly greater magnitude is highlighted. For example, val -0.012 with limit
            // 10 gives 12 > 10, so the row turns pink.
            if (Math.Abs(val * 1000) > limit)
            {
                obj.BackColor = Color.LightPink;
            }
        }
        #endregion

    }
}
