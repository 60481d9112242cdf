/*
 * Provides the base map screen for width stakes on a cross-section YZ view. The constructor
 * creates an XSecWidthCadDrawTool, and the drawing, selection, toast text and stake names all go
 * through it. In pole mode, tapping a line on the CAD control resolves to a width-stake record,
 * which is stored in SelectedData and announced through a callback. DeletePoleData then asks the
 * user, deletes that record from the database, redraws through OnCadControlDrawBase and clears the
 * selection. A derived class must set CadControl, normally in OnCadControlDrawBase, before any
 * selection or deletion happens.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Cad;
using System.Threading.Tasks;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 幅杭横断YZマップ画面クラス
    /// </summary>
    public abstract class BaseXSecWidthMapView : BaseDetailMapView
    {

        #region Constructor
        /// <summary>
        /// The base class gets the XSection CAD type. Initialize runs before the draw tool is
        /// created, so it must not touch XSecCadDrawTool. The flag decides whether taps on lines
        /// select width stakes.
        /// </summary>
        public BaseXSecWidthMapView(DataCenter dataCenter, BaseLogicData data, bool flag)
            : base(dataCenter, data, CadControl.Type.XSection)
        {
            this.Initialize();
            this.XSecCadDrawTool = new XSecWidthCadDrawTool();
            this.PoleMode = flag;
        }

        /// <summary>
        /// 初期化を実行します。
        /// </summary>
        private void Initialize()
        {
            this.ViewList = new System.Collections.Generic.List<BaseViewObject>();
            this.ViewTitle = Resources.DataEditSubMenuXSection_WLData;
            // The top item starts with empty text. Derived views fill in the section name once
            // data is loaded.
            this.AddTopItem(Resources.CommonRoad_XSectionName, string.Empty);

        }
        #endregion
        #region Attribute
        /// <summary>
        /// 横断CAD描画を取得、設定します。
        /// </summary>
        protected XSecWidthCadDrawTool XSecCadDrawTool
        {
            get;
            private set;
        }

        /// <summary>
        /// 道路CADコントロールを取得、設定します。
        /// </summary>
        protected CadControl CadControl
        {
            get;
            set;
        }

        /// <summary>
        /// 値の保持をおこないます。
        /// </summary>
        protected bool PoleMode
        {
            get;
            private set;
        }

        /// <summary>
        /// 選択された幅杭を取得、設定します。
        /// </summary>
        public XMeasureTapeOffset SelectedData
        {
            get;
            private set;
        }

        /// <summary>
        /// 横断測定点IDを取得します。
        /// </summary>
        public int XMeasurePntsID
        {
            get
            {
                // Each link is null until the tool has drawn a section, so 0 is returned before
                // the first DrawElement call.
                if (this.XSecCadDrawTool != null
                    && this.XSecCadDrawTool.XSecWidthCadDraw != null
                    && this.XSecCadDrawTool.XSecWidthCadDraw.XMeasurePnts != null)
                {
                    return this.XSecCadDrawTool.XSecWidthCadDraw.XMeasurePnts.XMeasurePntsID; // CAD描画情報から取得する
                }
                return 0;
            }
        }

        /// <summary>
        /// ポップアップメニューを取得します。
        /// </summary>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                // The Edit and Delete values come from this class's own nested enum, not from the
                // enum of BaseReferencePositionView.
                System.Collections.Generic.List<SelectItemData> menu = new System.Collections.Generic.List<SelectItemData>();
                SelectItemData.AddMenuItem(Resources.CommonMenuItem_Edit, PopupMenuItem.Edit, ref menu);
                SelectItemData.AddMenuItem(Resources.CommonMenuItem_Delete, PopupMenuItem.Delete, ref menu);
                return menu;
            }
        }

        /// <summary>
        /// ポップアップ対象のメニュー項目
        /// </summary>
        public enum PopupMenuItem
        {
            Edit,
            Delete
        }
        #endregion
        #region MessageEvent
        /// <summary>
        /// 図エレメント選択した時の処理。
        /// </summary>
        /// <param name="entList"></param>
        public override void OnCadControlEntitySelected(List<CadEntity> entList, Cad.MouseEventArgs me, EventHandler func)
        {
            try
            {
                // Taps on lines are ignored unless the view was built with the pole flag set.
                if (entList != null && this.PoleMode == true)
                {
                    foreach (CadEntity entity in entList)
                    {
                        if (entity.Type == ObveDex.Mobile.Cad.CadEntity.EntityType.Line)
                        {
                            CadLineEntity line = entity as CadLineEntity;
                            if (line != null)
                            {
                                // FindSelectedData also redraws the highlight line and plays a
                                // sound when it finds a stake.
                                XMeasureTapeOffset selectedData = this.XSecCadDrawTool.FindSelectedData(line, this.CadControl);
                                if (selectedData != null)
                                {
                                    this.SelectedData = selectedData;
                                    if (func != null)
                                    {
                                        func.Invoke(null, EventArgs.Empty);
                                        // The break sits inside the callback check. With a null
                                        // func the loop keeps going, so SelectedData ends as the
                                        // last line that matched.
                                        break; // 最初の１件を選択する
                                    }       
                                }
                            }
                        }
                    }   
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown to the user and not rethrown, so a failed selection
                // leaves SelectedData as it was.
                MesBox.ShowUnexpected(ex);
            }
        }
        public override void OnDeleteLayer(CadControl roadControl)
        {
        }

        /// <summary>
        /// 選択点情報を設定します。
        /// </summary>
        /// <param name="e">イベント引数</param>
        public bool SetSelectedItemInfo(Cad.CadControl.SelectEntityEventArgs e)
        {
            // Returns false and clears the toast text when the tool cannot describe the selected
            // entity.
            return this.XSecCadDrawTool.SetSelectedItemInfo(e);
        }
        #endregion

        #region Method
        /// <summary>
        /// 情報対象を選択した時にToastメッセージのを生成します。
        /// </summary>
        protected override string OnCreateShowToastMessage()
        {
            // This is the text stored by the most recent SetSelectedItemInfo call. It is empty
            // after a failed selection.
            return this.XSecCadDrawTool.SelectedItemMessage;
        }

        /// <summary>
        /// 現在選択されてる幅杭を削除します。
        /// </summary>
        /// <returns></returns>
        public async Task<bool> DeletePoleData()
        {
            // 幅杭を削除する。
            string pointName = GetPointName(SelectedData.XSTapeOffsetID);
            // Nothing is deleted unless the user confirms. A refusal returns false and keeps the
            // selection.
            if (await MesBox.ShowQuestionAsync(
                                string.Format(Resources.CommonMessage_DeleteData, pointName)))
            {
                // After the delete, the section is redrawn, which rebuilds the pole map data from
                // the database, and then the selection is cleared.
                XMeasureControl util = new XMeasureControl(this.DataCenter);
                util.DeleteFromDB(this.SelectedData);
                this.OnCadControlDrawBase(this.CadControl);
                this.SelectedData = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns an empty string until the draw tool exists. The name itself comes from the data
        /// of the last drawn section.
        /// </summary>
        public string GetPointName(int xsTapeOffsetID)
        {
            if (this.XSecCadDrawTool != null)
            {
                return this.XSecCadDrawTool.GetPolePointName(this.DataCenter, xsTapeOffsetID);
            }
            return string.Empty;
        }
        #endregion
    }
}
