/*
 * Provides the cross-section edit view, which is built with pole mode off, so the base selection
 * handler never picks a pole. On initialization it loads the cross-section list through
 * DataEditXSecRoadXSecManagerListView and then runs the base initialization. GetData and drawing
 * both look up that list by index with Util.Find, so the list must be loaded before either runs.
 * The redraw callback stores the CAD control it receives, which the base class's selection, delete
 * and toast paths rely on.
 */
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 路線データ編集ー定時観測ーマップビュー
    /// </summary>
    public class DataEditXSecRoadXSecMapView : BaseXSecRoadMapView
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="roadPlanXSectionData"></param>
        /// <param name="xSecRoadData"></param>
        public DataEditXSecRoadXSecMapView(DataCenter dataCenter, RoadPlanXSectionData roadPlanXSectionData, XSecRoadData xSecRoadData)
            : base(dataCenter, roadPlanXSectionData, xSecRoadData.GetXSection(), false)
        {
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// 中心線リスト
        /// </summary>
        private List<XSection> XSectionList { get; set; }
        #endregion

        #region マップ初期化
        /// <summary>
        /// データ情報初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            // The list is loaded before the base initialization; if loading throws, the base
            // initialization is skipped and the error is shown.
            try
            {
                //IDからリスト番号に変換
                this.XSectionList = DataEditXSecRoadXSecManagerListView.GetXSectionListFromControl(this.DataCenter);
                //ビュー初期化
                base.OnInitialzeView();
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
        #endregion

        #region データ情報
        /// <summary>
        /// データ
        /// </summary>
        /// <returns></returns>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            //横断測量情報
            var xsec = Util.Find(this.XSectionList, index);
            // When no cross-section is found for the index, the method returns false and the title
            // is left unchanged.
            if (xsec != null)
            {
                //描画要素
                if (viewList != null)
                {
                    //情報
                    this.ViewTopitemName.TextData = xsec.Name;
                }
                // This returns true even when viewList is null; only the title update is skipped
                // in that case.
                return true;
            }
            return false;
        }
        #endregion

        #region バックグランドCAD描画
        /// <summary>
        /// バックグランドCAD描画
        /// </summary>
        /// <param name="cadControl"></param>
        /// <returns></returns>
        public override void OnCadControlDrawBase(CadControl cadControl)
        {
            // Errors from drawing are shown in a message box instead of reaching the view's draw
            // notification.
            try
            {
                //ビューから通知　CAD要素追加
                this.CadControl = cadControl;
                // Draws the section at the view's current Index into the control that was just
                // stored.
                DrawElement(this.CadControl, this.XSecCadDrawTool, this.XSectionList, this.Index);
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// 要素描画
        /// </summary>
        /// <param name="cadControl"></param>
        private static bool DrawElement(CadControl cadControl, XSecRoadCadDrawTool xSecCadDrawTool, List<XSection> xSectionList, int index)
        {
            // This static helper is shared by both overloads; it returns false when the index
            // finds no section or when no control is available.
            var xsec = Util.Find(xSectionList, index);
            //計算対象
            if (xsec != null && cadControl != null)
            {
                //描画
                return xSecCadDrawTool.DrawElement(xsec, cadControl);
            }
            return false;
        }

        /// <summary>
        /// 要素描画
        /// </summary>
        /// <param name="index"></param>
        /// <param name="stationCadControl"></param>
        /// <returns></returns>
        public bool DrawElement(int index, ref XSectionCadControl roadCadControl)
        {
            // Draws the requested index into the stored CadControl, so it returns false until a
            // redraw callback has supplied one.
            return DrawElement(this.CadControl, this.XSecCadDrawTool, this.XSectionList, index);
        }
        #endregion
    }
}
