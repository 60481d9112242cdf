/*
 * Holds the shared behaviour of the cross-section road map views. The constructor stores the data
 * center and cross-section, sets the title and a single top item, creates one XSecRoadCadDrawTool
 * and records pole mode. CadControl is not set here, yet the selection, delete and toast paths all
 * pass it on, so it must be assigned first; the derived edit view does this in its redraw
 * callback. In pole mode, a tapped line entity is resolved through the draw tool to a pole record,
 * stored in SelectedData, and the caller's handler is run. Delete removes a pole through the same
 * tool, redraws and clears the selection.
 */
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 定時観測ポール情報CADビュー抽象クラス
    /// </summary>
    public abstract class BaseXSecRoadMapView : BaseDetailMapView
    {
        #region 列挙
        /// <summary>
        /// ポップアップメニュー
        /// </summary>
        public enum PopupMenuItem
        {
            /// <summary>
            /// 編集
            /// </summary>
            Edit,

            /// <summary>
            /// 削除
            /// </summary>
            Delete,
            /// <summary>
            /// These aliases share the underlying values of Edit and Delete, so a selection
            /// compared against either name matches the same entry.
            /// </summary>
            EditMenu = Edit,
            DeleteMenu = Delete,
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="roadPlanXSectionData"></param>
        /// <param name="xSection"></param>
        /// <param name="poleMode"></param>
        public BaseXSecRoadMapView(DataCenter dataCenter, RoadPlanXSectionData roadPlanXSectionData, XSection xSection, bool poleMode)
            : base(dataCenter, roadPlanXSectionData, CadControl.Type.XSection)
        {
            //DataCenter
            this.DataCenter = dataCenter;
            //横断
            this.XSection = xSection;

            //表題
            this.ViewTitle = Resources.DataEditSubMenuXSection_RoadData;
            //上部情報
            AddTopItem(Resources.CommonRoad_XSectionName, string.Empty);

            //描画
            this.XSecCadDrawTool = new XSecRoadCadDrawTool(this.DataCenter);

            //ポールモード
            this.PoleMode = poleMode;
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// 横断
        /// </summary>
        protected XSection XSection { get; set; }

        /// <summary>
        /// CAD描画クラス
        /// </summary>
        protected XSecRoadCadDrawTool XSecCadDrawTool { get; private set; }

        /// <summary>
        /// CAD
        /// </summary>
        protected CadControl CadControl { get; set; }

        /// <summary>
        /// ポールモード
        /// </summary>
        protected bool PoleMode { get; private set; }

        /// <summary>
        /// 選択した点データ
        /// </summary>
        public XRadialMeasurePole SelectedData { get; set; }
        #endregion
        #region ポップアップメニュー作成
        /// <summary>
        /// A new list is built on every get, with edit first and delete second, each label paired
        /// with its PopupMenuItem value.
        /// </summary>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                var items = new List<SelectItemData>();
                //編集
                SelectItemData.AddMenuItem(Resources.CommonMenuItem_Edit, PopupMenuItem.Edit, ref items);
                //削除
                SelectItemData.AddMenuItem(Resources.CommonMenuItem_Delete, PopupMenuItem.Delete, ref items);
                return items;
            }
        }
        #endregion
        #region マップ初期化
        /// <summary>
        /// マップ初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            //基底クラスコール
            base.OnInitialzeView();

            //情報
            this.ViewTopitemName.TextData = (this.XSection != null) ? this.XSection.Name : string.Empty;
        }
        #endregion

        #region 要素選択
        /// <summary>
        /// 要素選択
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="func"></param>
        public override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me, EventHandler func)
        {
            // Errors from the pole lookup or from the handler are caught and shown in a message
            // box, so they do not reach the CAD control's event.
            try
            {
                // Outside pole mode every selection is ignored; the derived edit view passes false
                // for pole mode, so it never reacts here.
                if (entList != null && this.PoleMode)
                {
                    foreach (var ent in entList)
                    {
                        //引き出し線
                        if (ent.Type == CadEntity.EntityType.Line)
                        {
                            // The as-cast skips an entity whose type flag says Line but whose
                            // object is not a CadLineEntity.
                            var pl = ent as CadLineEntity;
                            if (pl != null)
                            {
                                //ポール線情報
                                var data = this.XSecCadDrawTool.FindSelectedData(pl, this.CadControl);
                                // A line with no matching pole is skipped, and the loop moves on
                                // to the next entity.
                                if (data != null)
                                {
                                    // SelectedData is set before the handler check, so when func
                                    // is null the loop keeps going and the last matching line
                                    // wins.
                                    this.SelectedData = data;
                                    //表示
                                    if (func != null)
                                    {
                                        func(null, new EventArgs());
                                        // The loop stops only after the handler has run, so with a
                                        // handler the first matching line wins and the handler
                                        // receives a null sender.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
        #endregion

        #region レイヤー削除

        /// <summary>
        /// レイヤー削除
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public override void OnDeleteLayer(CadControl cadControl)
        {
        }
        #endregion

        #region データ情報
        /// <summary>
        /// データ
        /// </summary>
        /// <returns></returns>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            // The base view reports no data for any index; the derived view overrides this with a
            // lookup.
            return false;
        }
        #endregion

        #region CAD要素選択処理

        /// <summary>
        /// CAD要素選択処理
        /// </summary>
        /// <param name="e"></param>
        /// <param name="pile"></param>
        public void SetCadControlEntitySelected(CadControl.SelectEntityEventArgs e)
        {
            //CAD要素追加
            this.XSecCadDrawTool.SetSelectedItemInfo(e, this.XSection, this.CadControl);
        }

        /// <summary>
        /// Toast情報初期化
        /// </summary>
        protected override string OnCreateShowToastMessage()
        {
            // Only an XSectionCadControl carries a selection message; a null control or any other
            // control type gives an empty toast.
            var cad = this.CadControl as XSectionCadControl;
            return (cad != null) ? cad.SelectedItemMessage : string.Empty;
        }

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="poleID"></param>
        /// <returns></returns>
        public async Task<bool> Delete(int poleID)
        {
            // If either the cross-section or the draw tool is missing, the tool is not called and
            // the method returns false.
            if (this.XSection != null && this.XSecCadDrawTool != null)
            {
                //削除
                if (await this.XSecCadDrawTool.DeletePoleData(this.DataCenter, this.XSection, poleID))
                {
                    //再表示
                    OnCadControlDrawBase(this.CadControl);
                    // The selection is cleared after the redraw so it no longer points at the
                    // deleted pole.
                    this.SelectedData = null;
                    //OK
                    return true;
                }
            }
            // Also reached when the draw tool reports that the deletion failed.
            return false;
        }
        #endregion

    }
}
