/*
 * Shows a cross section drawing for width data under a pole management or measure settings title,
 * with the section name as a top item. The drawing comes from XSecCadDrawTool using the section's
 * XMeasurePnts. PrevPointID reads a value back from that tool's width drawer rather than from
 * LogicData. The next section, station change and pole menu items appear only when the constructor
 * was given addOptionMenu true. GetInstance turns the logic data into width data for both the
 * title and the drawing.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Pole management or measure settings screen drawn on the cross section; the title depends on
    /// PoleMode.
    /// </summary>
    public class SurveyXSectionWidthPoleManageView : BaseXSecWidthMapView
    {
        /// <summary>
        /// These key values are the same as those in the foresight view's menu enum, so Next,
        /// StationSetup and Pole carry the same numbers on both screens.
        /// </summary>
        public enum OptionMenuItem
        {
            Next = 0, StationSetup = 1, Pole = 2,
            // Names the Android screens use.
            NEXT = Next,
            FINISH = StationSetup,
            POLE = Pole,
        }
        #region コンストラクタ・初期化
        public SurveyXSectionWidthPoleManageView(DataCenter dataCenter, BaseLogicData data, bool flag, bool addOptionMenu)
            : base(dataCenter, data, flag)
        {
            // When false, OptionMenuDatas returns null rather than an empty list.
            AddOptionMenu = addOptionMenu;
        }
        private bool AddOptionMenu { get; set; }
        
        public override void OnInitialzeView()
        {
            base.OnInitialzeView();
            ViewTitle = (PoleMode) ? Properties.Resources.SurveyXSectionWidth_PoleManage : Properties.Resources.SurveyXSectionWidth_MeasureSettings;
            XSecWidthData widthData = GetInstance(LogicData);
            // When LogicData is not width data, no section name row is added and the title alone
            // is shown.
            if(widthData != null)
            {
                AddTopItem(Properties.Resources.CommonRoad_XSectionName, widthData.XMeasurePnts.Name);
            }
        }

        private static XSecWidthData GetInstance(BaseLogicData input)
        {
            if (input == null) { return null; }
            // The "as" cast gives null for any other logic data type, so each caller has to check
            // the result.
            return input as XSecWidthData;
        }
        #endregion

        #region CADコントロール
        public override void OnCadControlDrawBase(Cad.CadControl cadControl)
        {
            try
            {
                XSectionCadControl control = cadControl as XSectionCadControl;
                var roadData = GetInstance(LogicData);
                // roadData is not checked for null here; an exception from that is shown by the
                // catch below.
                XMeasurePnts xYLine = roadData.XMeasurePnts;
                // When the control is not an XSectionCadControl or the section has no point set,
                // nothing is drawn and CadControl keeps its earlier value.
                if (xYLine != null && control != null)
                {
                    CadControl = cadControl;
                    XSecCadDrawTool.DrawElement(DataCenter, xYLine, ref control);
                }
            }
            catch (Exception ex) { MesBox.ShowUnexpected(ex); }
        }
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            // This screen has no list rows; everything is shown in the drawing.
            return false;
        }
        public int PrevPointID
        {
            get { return XSecCadDrawTool.XSecWidthCadDraw.PrevPointID; }
        }
        #endregion

        #region オプションメニュー
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                if (AddOptionMenu)
                {
                    // A new list is built here instead of starting from base.OptionMenuDatas. The
                    // menu therefore holds just these three items, while the foresight view
                    // appends them to its base menu.
                    List<SelectItemData> menuDatas = new List<SelectItemData>();
                    SelectItemData.AddMenuItem<OptionMenuItem>(Properties.Resources.SurveyXSectionWidth_StationNextXSection, OptionMenuItem.Next, ref menuDatas);
                    SelectItemData.AddMenuItem<OptionMenuItem>(Properties.Resources.SurveyXSectionWidth_StationChange, OptionMenuItem.StationSetup, ref menuDatas);
                    SelectItemData.AddMenuItem<OptionMenuItem>(Properties.Resources.SurveyXSectionWidth_PoleManage, OptionMenuItem.Pole, ref menuDatas);
                    return menuDatas;
                }
                return null;
            }
        }
        #endregion
    }
}
