/*
 * Edits one road cross-section on a CAD map view. When the CAD control draws, the composed points
 * of the current XSection are prepared and the whole section is loaded into an XSectionCadControl,
 * and its name goes into the top row. A tap on a line entity draws a red highlight over the
 * segment from the composed point at the entity's handle to the next point, records that handle in
 * Index and passes the selection on to the click handler. Delete removes the point at Index and
 * redraws, IsEditXSection compares the working section with the stored one, and DoWork saves it.
 * InitializeView must set BuildFormID before IsEditXSection or DoWork, and OnCadControlDrawBase
 * must have created m_CadDraw before any selection or Delete.
 */
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 断面編集画面(地図表示)画面基本クラス
    /// </summary>
    public class RoadPlanXSectionInputMapView : BaseXSectionCadControlSelectComposedPntMapView
    {
        #region Member

        #region Cad用メンバ変数

        //CADコントロールを制御するクラス
        private CadDraw m_CadDraw = null;

        //アイコンエンティティー
        private CadIconEntity m_CadIconEntity = null;

        //ジオメトリエンティティー
        private CadLineEntity m_CadLineEntity = null;

        //クリック時選択中のアイテム
        private EventHandler m_EventHandler = null;

        #endregion

        #endregion

        #region メニュー

        /// <summary>
        /// オプションアクションメニュー
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary>
            /// The only option-menu entry; OptionMenuDatas lists it under the offset label.
            /// </summary>
            Offset,
        }

        /// <summary>
        /// ポップアップメニュー
        /// </summary>
        public enum PopupMenuItem
        {
            /// <summary>
            /// Keys for the popup menu; PopupMenu adds them in the order Edit, Delete, Insert.
            /// </summary>
            Edit,
            Delete,
            Insert,
        }

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データーセンター</param>
        /// <param name="data">画面データ</param>
        public RoadPlanXSectionInputMapView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data)
        {
            // The rows shown above the map; here there is only the section-name row, whose value
            // is set in OnCadControlDrawBase.
            this.ViewListTop = new List<BaseViewObject>();

            this.ViewXSectionName = new ViewDetail();
            this.ViewXSectionName.TextMainWeight = 2;
            this.ViewXSectionName.TextDataWeight = 3;
            this.ViewXSectionName.TextMain = Properties.Resources.CommonRoad_XSectionName;
            this.ViewListTop.Add(this.ViewXSectionName);

            this.ViewTitle = Properties.Resources.RoadPlanXSection_Title;
        }

        #endregion

        #region 画面描画プロパティ
        /// <summary>
        /// データ部
        /// </summary>
        public ViewDetail ViewXSectionName { get; set; }
        #endregion

        #region プロパティ
        /// <summary>
        /// FromID
        /// </summary>
        private int BuildFormID { get; set; }

        /// <summary>
        /// インデックス
        /// </summary>
        public int Index { get; set; }
        #endregion

        #region オーバーライド メソッド
        /// 機能　：　初期データ取得
        /// 引数　：　BaseLogicData:画面データ
        /// 　　　　　Index:表示No
        /// 　　　　　viewList:表示リスト
        /// 戻り値　：　遷移フラグ
        /// ---------------------------------------------
        /// \param[in]      BaseLogicData data
        /// \param[in]      int index
        /// \param[out]     List<BaseViewObject> viewList
        /// \return         bool
        /// ---------------------------------------------
        /// <summary>
        /// 機能　：　初期データ取得
        /// </summary>
        /// <param name="data">画面データ</param>
        /// <param name="index">表示No</param>
        /// <param name="viewList">表示リスト</param>
        /// <returns>遷移フラグ</returns>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            // Loads nothing and leaves viewList untouched; the view's rows are built in the
            // constructor instead.
            return false;
        }

        /// 機能　：　CAD制御初期化時に実行する処理
        /// 引数　：　CadControl cadcontrol
        /// 戻り値　：　なし
        /// ---------------------------------------------
        /// <summary>
        /// 機能　：　CAD描画時に実行する処理(初期化時;CAD制御の継承クラスは本処理を実装してください)
        /// </summary>
        /// <param name="cadcontrol"></param>
        /// <returns></returns>
        public override void OnCadControlDrawBase(CadControl cadcontrol)
        {
            // Errors are shown through MesBox.ShowUnexpected instead of reaching the CAD control's
            // caller.
            try
            {
                //ベースクラスがクラス別に描画するクラスをオーバーライドする
                XSectionCadControl control = cadcontrol as XSectionCadControl;

                // A local copy is needed because InitComposedPoints takes the section by ref.
                XSection xSection = XSection;
                // If the control is not an XSectionCadControl or there is no section, nothing is
                // drawn and m_CadDraw keeps its earlier value, which may still be null.
                if (control != null
                    && xSection != null)
                {
                    this.m_CadDraw = new CadDraw(control);

                    // Composed points are prepared before SetupData draws the section from them.
                    XSectionEditTool.InitComposedPoints(ref xSection, 1);

                    // Clearing every entity first keeps a redraw from stacking a second copy of
                    // the section on the first.
                    control.DeleteEntityAll();
                    control.SetupData(XSection);

                    this.ViewXSectionName.TextData = xSection.Name;
                }

            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// 機能　：　CAD選択時に実行する処理
        /// 引数　：　List<CadEntity> entList:エンティティー
        /// 　　　　　MouseEventArgs me:マウスイベント
        /// 　　　　　System.EventHandler func:クリック時イベント
        /// 戻り値　：　なし
        /// ---------------------------------------------
        /// <summary>
        /// 機能　：　CAD選択時に実行する処理(右クリック;CAD制御の継承クラスは本処理を実装してください)
        /// </summary>
        /// <param name="entList">選択したエンティティーリスト</param>
        /// <param name="me">マウスイベント</param>
        /// <param name="func">クリック時イベント</param>
        /// <returns></returns>
        public override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me, System.EventHandler func)
        {
            try
            {
                // A null list is ignored. Entities are tried in list order.
                if (entList != null)
                {
                    foreach (CadEntity entity in entList)
                    {
                        // Entities that are not lines are skipped. The handle is the
                        // composed-point index of the segment start, and the segment runs from
                        // that point to the next one.
                        var lineEntity = entity as CadLineEntity;
                        if (lineEntity == null)
                        {
                            continue;
                        }
                        // The handle is -1 when the line carries no point, and SelectLineEntity
                        // then returns false.
                        var index = lineEntity.DataHandle;
                        // The two fields are passed by ref so the previous highlight is deleted
                        // and the new line entity is stored for the next selection.
                        if (SelectLineEntity(XSection, index, ref this.m_CadLineEntity, ref this.m_CadIconEntity, m_CadDraw))
                        {
                            // Delete later removes the composed point at this index.
                            Index = index;

                            //効果音
                            Sound.Play(Sound.CommonSound.Pic);

                            //擬似ハンドル
                            if (func != null
                                && this.m_EventHandler == null)
                            {
                                this.m_EventHandler = func;
                            }

                            CadControl.SelectEntityEventArgs ce = new CadControl.SelectEntityEventArgs(entList, me);
                            // The selection is passed on with the full entity list, not only the
                            // matched line.
                            this.m_EventHandler(this, ce);

                            // Only the first line that gets highlighted is handled.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 境界線エンティティーを選択する
        /// </summary>
        /// <param name="xSection">横断図</param>
        /// <param name="index">成果点番号</param>
        /// <param name="lt">CadLineEntity</param>
        /// <param name="it">CadIconEntity</param>
        /// <param name="cadDraw">CadDrawクラス</param>
        /// <returns></returns>
        private static bool SelectLineEntity(XSection xSection, int index, ref CadLineEntity lt, ref CadIconEntity it, CadDraw cadDraw)
        {
            // -1 means the line has no composed point behind it.
            if (index == -1)
            {
                return false;
            }

            var srcPoint = XSectionEditTool.GetComposedPoint(xSection, index);
            if (srcPoint == null)
            {
                return false;
            }

            // A segment needs a following point, so when GetComposedPoint yields null for index +
            // 1 no highlight is drawn.
            var destPoint = XSectionEditTool.GetComposedPoint(xSection, index + 1);
            if (destPoint == null)
            {
                return false;
            }

            // The direct cast throws if CadControl is of another type, and that exception reaches
            // the caller's catch. A null control passes the cast and is caught by the check below.
            var control = (XSectionCadControl)cadDraw.CadControl;
            if (control == null)
            {
                return false;
            }

            //境界線エンティティーをデリートする
            if (!InitCadControl(ref lt, ref it, cadDraw))
            {
                return false;
            }

            // Composed points are converted into the control's drawing coordinates.
            Coordinate c1 = control.ConvertCoordinate(srcPoint);
            Coordinate c2 = control.ConvertCoordinate(destPoint);

            //CADに赤線で表示する
            lt = cadDraw.DrawLine(c1, c2, CadDraw.CadDrawColor.Red);

            if (lt != null)
            {
                // Styling is applied only when DrawLine returned an entity; the method returns
                // true either way.
                lt.LineWidth = 20;
                lt.ColorNumber = 1;
            }

            return true;
        }

        /// <summary>
        /// 境界線エンティティーをデリートする
        /// </summary>
        /// <param name="lt">CadLineEntity</param>
        /// <param name="it">CadIconEntity</param>
        /// <param name="cadDraw">CadDrawクラス</param>
        /// <returns></returns>
        private static bool InitCadControl(ref CadLineEntity lt, ref CadIconEntity it, CadDraw cadDraw)
        {
            //境界線エンティティーをデリートする
            if (lt != null)
            {
                // Nulling through the ref clears the caller's field, so the same entity is never
                // deleted twice.
                cadDraw.DeleteLine(lt);
                lt = null;
            }

            //境界線エンティティーをデリートする
            if (it != null)
            {
                cadDraw.DeleteIcon(it);
                it = null;
            }

            // Always succeeds, so SelectLineEntity never stops at this step.
            return true;
        }

        /// 機能　：　CAD終了時に実行する処理
        /// 引数　：　CadControl cadControl
        /// 戻り値　：　なし
        /// ---------------------------------------------
        /// <summary>
        /// 機能　：　CAD終了時に実行する処理(CAD制御の継承クラスは本処理を実装してください)
        /// </summary>
        /// <param name="cadControl">CADコントロール</param>
        /// <returns></returns>
        public override void OnDeleteLayer(CadControl cadControl)
        {
            // Nothing is released when the layer is deleted.
            try
            {

            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }

            return;
        }

        /// 機能　：　CAD選択の初期化に実行する処理
        /// 引数　：　List<CadEntity> entList:エンティティー
        /// 　　　　　MouseEventArgs me:マウスイベント
        /// 戻り値　：　bool
        /// ---------------------------------------------
        /// <summary>
        /// 機能　：　CAD選択の初期化に実行する処理(CAD制御の継承クラスは本処理を実装してください)
        /// </summary>
        /// <param name="entList">選択したエンティティーリスト</param>
        /// <param name="me">マウスイベント</param>
        /// <returns></returns>
        public override bool OnSetEntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {
            // True only when the first Line-typed entity in the list has a handle other than -1;
            // later lines are not checked.
            if (entList != null)
            {
                //線を取得する
                CadLineEntity findLine = null;
                foreach (CadEntity entity in entList)
                {
                    if (entity.Type == CadEntity.EntityType.Line)
                    {
                        // The cast assumes that Type Line always means a CadLineEntity.
                        findLine = (CadLineEntity)entity;
                        break;
                    }
                }
                if (findLine != null
                    && findLine.DataHandle != -1)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region オーバーライド カスタムメニュー/PGボタンメニュー
        /// <summary>
        /// 機能　：　オプションアクションメニュー
        /// </summary>
        /// <returns></returns>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                List<SelectItemData> menuItemList = new List<SelectItemData>();

                //設定
                SelectItemData.AddMenuItem<OptionMenuItem>(Properties.Resources.RoadPlanXSection_MenuItemOffset, OptionMenuItem.Offset, ref menuItemList);

                return menuItemList;
            }
        }

        /// <summary>
        /// 機能　：　ポップアップメニュー
        /// </summary>
        /// <returns></returns>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                List<SelectItemData> menuItemList = new List<SelectItemData>();

                //入力
                SelectItemData.AddMenuItem<PopupMenuItem>(Properties.Resources.CommonMenuItem_Edit, PopupMenuItem.Edit, ref menuItemList);
                SelectItemData.AddMenuItem<PopupMenuItem>(Properties.Resources.CommonMenuItem_Delete, PopupMenuItem.Delete, ref menuItemList);
                SelectItemData.AddMenuItem<PopupMenuItem>(Properties.Resources.CommonMenuItem_Insert, PopupMenuItem.Insert, ref menuItemList);

                return menuItemList;
            }
        }
        #endregion

        #region パブリック メソッド

        /// 機能　：　初期処理
        /// 引数　：　buildFormID
        /// 戻り値　：　なし
        /// ---------------------------------------------
        /// <summary>
        /// 機能　：　初期処理
        /// </summary>
        /// <param name="buildFormID"></param>
        public void InitializeView(int buildFormID)
        {
            // A value of 0 or less makes DoWorkMain add a new section; a positive value edits the
            // stored section with that id.
            BuildFormID = buildFormID;
        }

        /// 機能　：　横断図に編集が行われたか？
        /// 引数　：　なし
        /// 戻り値　：　bool
        /// ---------------------------------------------
        public bool IsEditXSection
        {
            get
            {
                // ComparerXSection returns true when nothing changed, so its result is negated. If
                // either the working or the stored section is missing, the view counts as edited.
                return !ComparerXSection(DataCenter, XSection, BuildFormID);
            }
        }

        /// 機能　：　横断図を比較
        /// 引数　：　DataCenter:データセンター
        /// ---------------------------------------------
        private static bool ComparerXSection(DataCenter dataCenter, XSection xSection, int buildFormID)
        {
            // The stored version is reloaded by id each time, so each call compares against the
            // current database state.
            XSection source = XSectionControlEx.GetXSection(dataCenter, buildFormID);

            if (xSection != null
                && source != null
                && Compare(xSection, source)
                && Compare(xSection.ComposedPoints, source.ComposedPoints)
                && Compare(xSection.BuildForm, source.BuildForm))
            {
                return true;
            }

            return false;
        }

        /// 機能　：　横断図の配置情報を比較
        /// 引数　：　xSectionA, xSectionB:横断図
        /// ---------------------------------------------
        private static bool Compare(XSection xSectionA, XSection xSectionB)
        {
            if (xSectionA != null
                && xSectionB != null)
            {
                // Only CumulativDist is compared here. A RoundCalc.Compare result of 0 counts as
                // equal.
                if (RoundCalc.Compare(xSectionA.CumulativDist, xSectionB.CumulativDist) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// 機能　：　横断図の成果点情報を比較
        /// 引数　：　listA, listB:成果点リスト
        /// ---------------------------------------------
        private static bool Compare(List<ComposedPoint> listA, List<ComposedPoint> listB)
        {
            // Two null lists are equal; a null list never equals a non-null one.
            if (listA == null
                && listB == null)
            {
                return true;
            }

            if (listA != null
                && listB != null)
            {
                if (listA.Count == listB.Count)
                {
                    for (int i = 0; i < listA.Count; i++)
                    {
                        // Points are matched by position, so the same points in a new order count
                        // as an edit.
                        var A = Util.Find<ComposedPoint>(listA, i);
                        var B = Util.Find<ComposedPoint>(listB, i);

                        // Only CLLength, Code, Height and SlopeType decide equality; other point
                        // fields are not compared.
                        if (A.CLLength != B.CLLength
                            || A.Code != B.Code
                            || A.Height != B.Height
                            || A.SlopeType != B.SlopeType)
                        {
                            return false;
                        }

                    }
                    return true;
                }
                return false;
            }
            return false;
        }

        /// 機能　：　横断図の配置情報を比較
        /// 引数　：　listA, listB:配置情報リスト
        /// ---------------------------------------------
        private static bool Compare(List<DbBuildForm> listA, List<DbBuildForm> listB)
        {
            if (listA == null
                && listB == null)
            {
                return true;
            }

            if (listA != null
                && listB != null)
            {
                if (listA.Count == listB.Count)
                {
                    for (int i = 0; i < listA.Count; i++)
                    {
                        var A = Util.Find<DbBuildForm>(listA, i);
                        var B = Util.Find<DbBuildForm>(listB, i);

                        // Build forms are matched by position and compared only by Attributes.
                        if (A.Attributes != B.Attributes)
                        {
                            return false;
                        }
                    }
                    return true;
                }
                return false;
            }
            return false;
        }

        /// 機能　：　横断図の保存
        /// 引数　：　なし
        /// 戻り値　：　bool
        /// ---------------------------------------------
        public bool DoWork()
        {
            // A local copy is needed because DoWorkMain takes the section by ref and clears it
            // after a save.
            var xSection = XSection;

            //接続モードを横断図情報から取得する
            bool connect = GetXSectionConnection(xSection);

            // True only when the section was saved and cleared.
            return DoWorkMain(DataCenter, BuildFormID, connect, ref xSection);
        }

        /// 機能　：　横断図作成時に実行する処理
        /// 引数　：　なし
        /// 戻り値　：　bool
        /// ---------------------------------------------
        private static bool DoWorkMain(DataCenter dataCenter, int buildFormID, bool connection, ref XSection xSection)
        {
            //OKが押下された場合
            if (xSection != null)
            {
                // A positive id updates the stored section; anything else inserts a new one.
                if (buildFormID > 0)
                {
                    // The stored version is passed to EditXSection together with the edited one.
                    var source = XSectionControlEx.GetXSection(dataCenter, buildFormID);

                    //横断図ごとＤＢに保存する
                    if (InputXSection.EditXSection(dataCenter, source, xSection, connection))
                    {
                        //データを再設定する
                        XSectionEditTool.SetupData(dataCenter);

                        //データを破棄する
                        XSectionEditTool.ClearXSection(ref xSection);
                        // Reached only after EditXSection succeeds; the data is set up again and
                        // the working section is cleared. A failed save falls through to false
                        // without clearing.
                        return true;
                    }
                }
                else
                {
                    //横断図ごとＤＢに保存する
                    if (InputXSection.AddXSection(dataCenter, xSection, connection))
                    {
                        //データを再設定する
                        XSectionEditTool.SetupData(dataCenter);

                        //データを破棄する
                        XSectionEditTool.ClearXSection(ref xSection);
                        // Same order as the edit path: reload the data, then clear the working
                        // section.
                        return true;
                    }
                }
            }
            // False when there is no section or the save failed.
            return false;
        }

        /// <summary>
        /// 接続モードを横断図情報から取得する
        /// </summary>
        /// <param name="xSection"></param>
        /// <returns></returns>
        private static bool GetXSectionConnection(XSection xSection)
        {
            if (xSection != null)
            {
                // Only the first build form decides the mode.
                DbBuildForm buildFrom = Util.Find<DbBuildForm>(xSection.BuildForm, 0);
                if (buildFrom != null)
                {
                    // True when bit 1 of Attributes is clear. For example, Attributes 4 gives 4 &
                    // 1 = 0, so true; Attributes 5 gives 1, so false.
                    return ((buildFrom.Attributes & 1) <= 0);
                }
            }
            // With no section or no build form, connect is false.
            return false;
        }

        /// 機能　：　成果点削除時に実行する処理
        /// 引数　：　なし
        /// 戻り値　：　bool
        /// ---------------------------------------------
        public async Task<bool> Delete()
        {
            // The point name for the prompt comes from the index that GetIndexEdit maps from
            // Index. The deletion below still uses Index itself.
            var index = XSectionEditTool.GetIndexEdit(XSection, Index);
            var pntName = XSectionEditTool.GetPntName(XSection, index, 1);

            // Nothing is deleted unless the user confirms the prompt.
            if (await MesBox.ShowQuestionAsync(String.Format(Properties.Resources.CommonMessage_DeleteData,
                pntName)))
            {
                //プロパティから座標情報を削除する
                var xSection = XSection;
                // DelteComposedPoint takes the section by ref, so it is passed through a local.
                if (XSectionEditTool.DelteComposedPoint(ref xSection, Index, 1))
                {
                    //画面を再表示する
                    var control = m_CadDraw.CadControl as XSectionCadControl;

                    // The whole section is cleared and loaded again rather than one entity being
                    // removed.
                    control.DeleteEntityAll();
                    control.SetupData(XSection);

                    return true;
                }
            }
            // False when the user declines or DelteComposedPoint fails.
            return false;
        }

        #endregion
    }
}
