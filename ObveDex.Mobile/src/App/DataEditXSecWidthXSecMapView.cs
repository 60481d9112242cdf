/*
 * Shows the YZ cross-section map of one measured point while width data is edited. GetData looks
 * up the point at the view index to set the section name in the top item. OnCadControlDrawBase
 * keeps the CAD control and then draws that same indexed point through the draw tool inherited
 * from the base class.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Cad;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 横断YZマップ画面クラス
    /// </summary>
    public class DataEditXSecWidthXSecMapView : BaseXSecWidthMapView
    {
        #region Constructor
        public DataEditXSecWidthXSecMapView(DataCenter dataCenter, BaseLogicData data, bool flag)
            :base(dataCenter, data, flag)
        {
        }
        #endregion
        #region BaseViewDataOH

        /// <summary>
        /// Returns true when a point exists at the index, even when viewList is null and the top
        /// item is therefore not updated.
        /// </summary>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            XSecWidthManageData xSecManageData = XSecWidthManageData.GetInstance(data);
            if (xSecManageData != null)
            {
                XMeasurePnts xMsrPnts = Util.Find(xSecManageData.ListPnts, index);
                if (xMsrPnts != null)
                {
                    if (viewList != null)
                    {
                        this.ViewTopitemName.TextData = xMsrPnts.Name;
                    }
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region BaseMapView
        public override void OnCadControlDrawBase(CadControl cadControl)
        {
            try
            {
                // The control is stored first, so that later selection, highlighting and
                // DeletePoleData use the same control that was drawn.
                CadControl = cadControl;
                DrawElement(this.DataCenter, CadControl, XSecCadDrawTool, LogicData, Index);

            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        /// <summary>
        /// 図エレメントを描画する。
        /// </summary>
        /// <param name="cadControl">道路平面図コントロール</param>
        private static bool DrawElement(DataCenter dataCenter, CadControl cadControl, XSecWidthCadDrawTool xSecCadDrawTool, BaseLogicData logicData, int index)
        {
            // A control that is not an XSectionCadControl gives null here, and the method then
            // returns false without drawing.
            XSectionCadControl xSCadControl = cadControl as XSectionCadControl;
            XSecWidthManageData xSecManageData = XSecWidthManageData.GetInstance(logicData);

            // The result of GetInstance is used without a null check, so logic data that is not
            // width management data throws here. The exception is caught in OnCadControlDrawBase.
            XMeasurePnts xMsrPnts = Util.Find(xSecManageData.ListPnts, index);
            if (xMsrPnts != null && xSCadControl != null)
            {
                return xSecCadDrawTool.DrawElement(dataCenter, xMsrPnts, ref xSCadControl);
            }
            return false;
        }
        /// <summary>
        /// 図エレメントを描画する。
        /// </summary>
        /// <param name="roadCadControl">道路平面図コントロール</param>
        public bool DrawElement(DataCenter dataCenter, int index, ref XSectionCadControl roadCadControl)
        {
            // Delegates to the static overload with this view's DataCenter, its stored CadControl
            // and the given index.
            return DrawElement(this.DataCenter, CadControl, XSecCadDrawTool, LogicData, index);
        }

        #endregion
    }
}
