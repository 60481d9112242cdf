/*
 * Map view for choosing a form-inspection cross-section on the road drawing. When the drawing
 * control is ready, it stores the control and draws the cross-sections. A tap goes to
 * RoadCadControl.SelectedXSectionCtrl, whose callback turns the chosen XSection into its position
 * in the logic data's XSectionFromControlList. That position is sent to the handler that came with
 * the first selection. GetData returns false, so the view list stays empty.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// フォーム検測-横断図面一覧/横断選択
    /// </summary>
    public class SurveyFormCtrlXSectionSelectMapView : BaseRoadCadControlSelectXSectionMapView
    {

        #region メンバ変数
        /// <summary>
        /// Holds the first non-null handler passed to OnCadControlEntitySelected. Later handlers
        /// are ignored. callBack_XSection sends the index through it.
        /// </summary>
        private EventHandler m_EventHandler;
        /// <summary>
        /// オプションメニュー表示項目
        /// </summary>
        public enum OptionMenuItem
        {
            RoadSelect,
            // Names the Android screens use.
            All,
            RoadSelectMenu = RoadSelect,
            XSectionSelect = RoadSelect,
        }
        #endregion

        #region コンストラクタ
        public SurveyFormCtrlXSectionSelectMapView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data)
        {
            ViewTitle = Properties.Resources.SurveyFormCtrl_CtrlXsectionSelect;
            Initialize();
            // The road-name row is added only when DataCenter.Horizontal is set.
            if (DataCenter != null && DataCenter.Horizontal != null)
            {
                this.AddTopItem(Properties.Resources.RoadManagerRoad_Name, DataCenter.Horizontal.Name);
            }
        }
        #endregion

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewList.Clear();
        }

        // 1.自己取得
        /// <summary>
        /// 未使用
        /// </summary>
        /// <param name="data"></param>
        /// <param name="index"></param>
        /// <param name="viewList"></param>
        /// <returns></returns>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            return false;
        }

        // 2.Callback通知
        /// <summary>
        /// [BaseRoadCadControlSelectXSectionMapView.OnCadControlDrawBase] - オーバーライド
        /// 平面図(道路CADコントロール)で 地図選択をしたとき
        /// </summary>
        /// <param name="cadcontrol"></param>
        public override void OnCadControlDrawBase(CadControl cadcontrol)
        {
            try
            {
                RoadCadControl control = cadcontrol as RoadCadControl;
                if (control != null)
                {
                    // Kept so that selection handling and ReDrawXSectionCtrl can use the same
                    // control later.
                    RoadCadControl = control;
                    control.DrawXSectionCtrl(DataCenter);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        // 2.Callback通知
        /// <summary>
        /// [BaseRoadCadControlSelectXSectionMapView.OnCadControlEntitySelected] - オーバーライド
        /// [SetXSectionSelected]
        /// [変数.設定]
        /// 道路CADコントロールで要素を選択したときの処理
        /// </summary>
        /// <param name="entList"></param>
        /// <param name="me"></param>
        /// <param name="func"></param>
        public override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me, EventHandler func)
        {
            // Only the first non-null handler is kept. A handler passed on later calls does not
            // replace it.
            if (func != null && m_EventHandler == null)
            {
                m_EventHandler = func;
            }

            CadControl.SelectEntityEventArgs eArgs = new CadControl.SelectEntityEventArgs(entList, me);
            // The callback gets the chosen XSection as its sender. Any other sender is ignored
            // there.
            RoadCadControl.SelectedXSectionCtrl(eArgs, new EventHandler(callBack_XSection));
        }

        private void callBack_XSection(object sender, EventArgs e)
        {
            try
            {
                XSection sect = sender as XSection;
                if (sect != null)
                {
                    // A section that is not in the list gives -1, and no event is raised.
                    int index = GetSelectedXSectionIndex(sect);
                    if (m_EventHandler != null && index >= 0)
                    {
                        // The index is boxed and passed as the sender, so the handler must unbox
                        // an int from it.
                        m_EventHandler(index, EventArgs.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        private int GetSelectedXSectionIndex(XSection xSection)
        {
            // If LogicData is not a RoadPlanXSectionData, the as cast gives null and the result is
            // -1.
            return GetSelectedXSectionIndexMain(LogicData as RoadPlanXSectionData, xSection);
        }
        private static int GetSelectedXSectionIndexMain(RoadPlanXSectionData roadPlanXSectionData, XSection xSection)
        {
            int index = -1;

            if (roadPlanXSectionData != null && roadPlanXSectionData.XSectionFromControlList != null && xSection != null)
            {
                // Matches by XSectionID, not by reference, so the drawn section and the listed one
                // need not be the same object. Example: list IDs 5, 9 and 12 with a tapped ID of 9
                // give index 1; no match gives -1.
                index = roadPlanXSectionData.XSectionFromControlList.FindIndex(
                    delegate(XSectionData input)
                    {
                        return input.XSection.XSectionID == xSection.XSectionID;
                    }
                );
            }
            return index;
        }


        public override void OnDeleteLayer(CadControl cadControl)
        {
            try
            {
                RoadCadControl control = cadControl as RoadCadControl;
                if (control != null)
                {
                    // When layers are removed, only the road layer is hidden; the control itself
                    // is kept.
                    control.VisibleRoadLayer = false;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                List<SelectItemData> items = new List<SelectItemData>();
                SelectItemData.AddMenuItem(Properties.Resources.MainMenu_Job_RoadSelect, OptionMenuItem.RoadSelect, ref items);
                return items;
            }
        }

        #region イベント処理
        /// <summary>
        /// Callers set this flag to ask for one redraw. ReDrawXSectionCtrl clears it after drawing.
        /// </summary>
        public bool ReDraw
        {
            set;
            get;
        }
        public void ReDrawXSectionCtrl()
        {
            if (ReDraw && RoadCadControl != null)
            {
                RoadCadControl.DrawXSectionCtrl(DataCenter);
                // The flag is cleared only after a real redraw. A request made before any control
                // is stored stays pending until a later call.
                ReDraw = false;
            }
        }
        #endregion
    }
}
