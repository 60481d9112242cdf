/*
 * Lets the user pick a stakeout point on a road cross-section, either by tapping a composed point
 * in the section drawing or by entering a right/left side and a width from the centre. The CAD
 * control passed to OnCadControlDrawBase is kept, and the input handlers reuse it to redraw a
 * dotted guide from the centre point to the current target, plus a target icon. ComposedPoint
 * holds a tapped point; editing the side or width clears it, so DoWork then computes the
 * coordinate from the typed offset. DoWork stores the checked result in the road data, where the
 * GNSS and TS stakeout measure views read it.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Survey_横断図測量（道路）測設点選択（複合点表示）View
    /// </summary>
    public class SurveyXSectionRoadSelectStakeoutPtView : BaseXSectionCadControlSelectComposedPntMapView
    {
        #region ビュー定義

        /// <summary>
        /// ビュー構築。
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="xSecRoadData">データ</param>
        public SurveyXSectionRoadSelectStakeoutPtView(DataCenter dataCenter, XSecRoadData xSecRoadData)
            : base(dataCenter, null) // 第2引数は無し
        {
            //データ
            Data = xSecRoadData;

            // Builds only the input views; XSection and the initial values are filled later in
            // OnInitialzeView.
            Initialize();
        }

        /// <summary>
        /// ビュー構築。
        /// </summary>
        private void Initialize()
        {
            //ビューリストの作成
            ViewList = new List<BaseViewObject>();

            //タイトル
            ViewTitle = Properties.Resources.CommonTitle_StakeoutPointSelect;

            //レイアウトタイプ
            LayoutType = LayoutType.Setting;

            //基本表示項目
            ViewListTop = new List<BaseViewObject>();
            //断面名
            ViewXSectionName = new ViewDetail();
            ViewXSectionName.TextMain = Properties.Resources.CommonRoad_XSectionName;
            // The section name goes into the top list, apart from the editable items in ViewList.
            ViewListTop.Add(ViewXSectionName);

            //右左
            ViewRightLeft = new ViewRightLeft();
            ViewRightLeft.TextMain = Properties.Resources.StakeoutOffset_WidthRL;
            // Changing the side drops any tapped point and redraws the guide for the typed offset.
            ViewRightLeft.SelectedChanged += rightLeht_SelectedChanged;
            ViewList.Add(ViewRightLeft);

            //幅
            ViewWidth = new ViewDistance();
            ViewWidth.TextMain = Properties.Resources.SurveyLineOffset_OffsetWidth;
            ViewWidth.SelectedChanged += width_SelectedChanged;
            // The width entry runs from 0 to 9999.99 and has no sign; the side comes from
            // ViewRightLeft and is combined with it by GetRealWidth.
            ViewWidth.Min = (Distance)0.0;
            ViewWidth.Max = (Distance)9999.99;
            // DoWork calls WriteStack on this view only after a stakeout point is accepted.
            ViewWidth.StackPath = StackTool.GetStackPath(null, "XSecRoad\\StakeoutWidth");
            ViewList.Add(ViewWidth);
        }

        private void rightLeht_SelectedChanged(object sender, EventArgs e)
        {
            // Clearing ComposedPoint makes DoWork compute the point from the new side and width
            // instead of the tapped point. Before the first CAD draw, CadControl is null and the
            // redraw does nothing.
            try
            {
                //初期化
                ComposedPoint = null;

                //再描画
                DrawLineAndIcon(CadControl, XSection);
            }
            catch (Exception ex)
            {
                // Any failure is reported through MesBox instead of escaping the event handler.
                MesBox.ShowUnexpected(ex);
            }
        }

        private void width_SelectedChanged(object sender, EventArgs e)
        {
            // Same as the side handler: the typed width replaces any tapped point and the guide is
            // redrawn.
            try
            {
                //初期化
                ComposedPoint = null;

                //再描画
                DrawLineAndIcon(CadControl, XSection);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// データ定義
        /// </summary>
        private XSecRoadData Data { get; set; }

        /// <summary>
        /// CadControl定義
        /// </summary>
        private CadControl CadControl { get; set; }

        /// <summary>
        /// 選択した複合点（View生成時：フリー入力として設定時には無し）
        /// </summary>
        private ComposedPoint ComposedPoint { get; set; }

        /// <summary>
        /// view：「断面名」
        /// </summary>
        public ViewDetail ViewXSectionName { get; private set; }

        /// <summary>
        /// view：「右左」
        /// </summary>
        public ViewRightLeft ViewRightLeft { get; set; }

        /// <summary>
        /// ビューの幅
        /// </summary>
        public ViewDistance ViewWidth { get; set; }

        /// <summary>
        /// オプションメニュー項目
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                List<SelectItemData> menuDatas = base.OptionMenuDatas;
                // The station setup item is offered only when the connected instrument is not
                // GNSS.
                if (ConnectInstrumnetStylePrmIO.IsGNSS == false)
                {
                    SelectItemData.AddMenuItem<OptionMenuItem>(
                        Properties.Resources.MainMenu_StationSetup, OptionMenuItem.Station, ref menuDatas);
                }
                return menuDatas;
            }
        }

        /// <summary>
        /// オプションメニュー項目識別子
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary>
            /// 器械点設置
            /// </summary>
            Station,
            // Names the Android screens use.
            StationSetup = Station,
        }

        #endregion

        #region メソッド

        /// <summary>
        /// データを取得します。
        /// </summary>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            // Nothing is loaded per index; the views are filled in OnInitialzeView.
            return true;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        public override void OnInitialzeView()
        {
            try
            {
                base.OnInitialzeView();

                //横断データ
                XSection = Data.GetXSection();
                // Without a section the name stays blank, and the drawing and DoWork also skip
                // their work while XSection is null.
                if (XSection != null)
                {
                    ViewXSectionName.TextData = XSection.Name;
                }

                //初期値
                ViewRightLeft.Item = RightLeft.Right;
                // Each initialisation starts at Right with width 0, a zero offset from the centre
                // line.
                ViewWidth.Item = (Distance)0.0;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 横断図のCadControl描画後にコールされます
        /// </summary>
        /// <param name="cadControl">横断図のCadControl</param>
        public override void OnCadControlDrawBase(CadControl cadControl)
        {
            try
            {
                // The cast may fail; the control is still kept so the input handlers can redraw on
                // it later.
                XSectionCadControl xsectionCadControl = cadControl as XSectionCadControl;

                //CadControlコントロールの保持
                CadControl = cadControl;

                XSection xSection = XSection;
                // All entities are cleared and the section is loaded again before the stakeout
                // layer is drawn, so each draw starts from an empty control.
                if (xsectionCadControl != null && xSection != null)
                {
                    //全レイヤ削除
                    xsectionCadControl.DeleteEntityAll();

                    //CadControlに横断データを設定
                    xsectionCadControl.SetupData(XSection);

                    //測設線及び測設アイコンを描画する。
                    DrawLineAndIcon(cadControl, XSection);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 図形選択時処理（処理なし）
        /// </summary>
        public override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me, EventHandler func)
        {
        }

        /// <summary>
        /// レイヤ削除時処理（処理なし）
        /// </summary>
        public override void OnDeleteLayer(CadControl cadControl)
        {
        }

        /// <summary>
        /// 測設線及び測設アイコンを描画する。
        /// </summary>
        /// <param name="cadControl">CadControl</param>
        /// <param name="xSection">横断データ</param>
        private void DrawLineAndIcon(CadControl cadControl, XSection xSection)
        {
            //中心点を求める
            ComposedPoint centerCmp = FindCenter(xSection);
            // Without a centre point there is nothing to measure the offset from, so nothing is
            // drawn.
            if (centerCmp != null)
            {
                //幅点を作る
                ComposedPoint stakeoutCmp = new ComposedPoint();
                // GetRealWidth combines side and width into one offset stored as CLLength.
                // SetSelectedItem reverses this by taking GetRealRightLeft of a CLLength for the
                // side and its absolute value for the width.
                stakeoutCmp.CLLength =
                    StakeoutRoadSelectPointView.GetRealWidth(DataCenter, ViewRightLeft.Item, ViewWidth.Item);
                // The target takes the centre's height, so the guide stays level with the centre
                // point.
                stakeoutCmp.Height = centerCmp.Height;

                DrawLineAndIconMain(cadControl, xSection, centerCmp, stakeoutCmp);
            }
        }

        /// <summary>
        /// 中心点を探す
        /// </summary>
        /// <param name="xSection">横断データ</param>
        /// <returns>中心点</returns>
        private static ComposedPoint FindCenter(XSection xSection)
        {
            if (xSection != null && xSection.ComposedPoints != null)
            {
                // Only the first Center composed point is used; the result is null if there is
                // none.
                return xSection.ComposedPoints.Find(input => input.LocationType == LocationType.Center);
            }
            return null;
        }

        /// <summary>
        /// 測設線及び測設アイコンを描画する。
        /// </summary>
        /// <param name="cadControl">CadControl</param>
        /// <param name="xSection">横断データ</param>
        /// <param name="centerCmp">中心点</param>
        /// <param name="stakeoutCmp">測設点</param>
        private static void DrawLineAndIconMain(
            CadControl cadControl, XSection xSection, ComposedPoint centerCmp, ComposedPoint stakeoutCmp)
        {
            // Any null input makes the call do nothing, which covers a CadControl not yet set by
            // OnCadControlDrawBase.
            if (cadControl != null && xSection != null && centerCmp != null && stakeoutCmp != null)
            {
                CadDraw cadDraw = new CadDraw(cadControl);

                //線分データ、アイコンデータを削除して、作り直す。
                cadDraw.DeleteLayer("XSectionRoadStakeout");
                // The layer is deleted and created again, so only one guide and one icon exist at
                // a time.
                cadDraw.CreateLayer("XSectionRoadStakeout");

                //実座標に変換
                Coordinate centerMapCoord = FormCtrlCadDraw.GetMapCoord(centerCmp, xSection);
                Coordinate stakeoutMapCoord = FormCtrlCadDraw.GetMapCoord(stakeoutCmp, xSection);

                //レイヤに線分を描画する。
                Coordinate subCoord =
                    new Coordinate((double)centerMapCoord.N, (double)stakeoutMapCoord.E, (double)Distance.DataEmpty);
                // The guide is an L shape: from the centre to a corner that has the centre's N and
                // the target's E, then on to the target. For example, a centre at N=10,E=0 and a
                // target at N=12,E=5 give a corner at N=10,E=5, and the corner's elevation is
                // Distance.DataEmpty.
                CadLineEntity lineEntCur
                    = cadDraw.DrawLine(centerMapCoord, subCoord, CadDraw.CadDrawColor.Blue,
                                       CadEntity.LineStyle.DOT);
                // The first leg is drawn 3 wide and the second leg 1 wide.
                lineEntCur.LineWidth = 3;
                CadLineEntity lineEntCur1
                    = cadDraw.DrawLine(subCoord, stakeoutMapCoord, CadDraw.CadDrawColor.Blue,
                                       CadEntity.LineStyle.DOT);
                lineEntCur1.LineWidth = 1;

                //レイヤに画像を描画する。
                cadDraw.DrawIcon(Resource.Drawable.Targetpo, stakeoutMapCoord);
            }
        }

        /// <summary>
        /// 選択された図形
        /// </summary>
        public override bool OnSetEntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {
            if (entList != null)
            {
                // Each point entity that matches a composed point is applied in turn, so with
                // several matches the last one ends up selected, and a sound plays for each match.
                foreach (CadEntity ent in entList)
                {
                    //点のみ
                    if (ent.Type == CadEntity.EntityType.Point)
                    {
                        CadPointEntity ptEnt = ent as CadPointEntity;
                        if (ptEnt != null)
                        {
                            CadPointEntity ptEntP = ptEnt;
                            if (ptEntP != null)
                            {
                                ComposedPoint cmp =
                                    FindItemFormCoord(XSection, ptEntP);
                                if (cmp != null)
                                {
                                    // アイテムの設定
                                    SetSelectedItem(XSection, cmp);
                                    Sound.Play(Sound.CommonSound.Pic);
                                }
                            }
                        }
                    }
                }
            }

            // Returns false whether or not a point was picked.
            return false;
        }

        /// <summary>
        /// 座標から複合点を探す。
        /// </summary>
        /// <param name="xSection">横断データ</param>
        /// <param name="pt">座標</param>
        /// <returns>複合点</returns>
        private static ComposedPoint FindItemFormCoord(XSection xSection, CadPointEntity pt)
        {
            //アイテム保持
            if (xSection != null && xSection.ComposedPoints != null)
            {
                foreach (ComposedPoint item in xSection.ComposedPoints)
                {
                    // Each composed point is converted to map coordinates and compared with the
                    // tapped location through RoundCalc.Equals; the first match is returned.
                    if (RoundCalc.Equals(FormCtrlCadDraw.GetMapCoord(item, xSection), pt.Location))
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// アイテムの設定。
        /// </summary>
        /// <param name="xSection">横断データ</param>
        /// <param name="cmp">複合点</param>
        private void SetSelectedItem(XSection xSection, ComposedPoint cmp)
        {
            //中心点を求める
            ComposedPoint centerCmp = FindCenter(xSection);
            // The tapped point's CLLength drives both inputs. For example, a CLLength of -3.5
            // shows a width of 3.5, with the side that GetRealRightLeft gives for -3.5.
            if (centerCmp != null && cmp != null)
            {
                //表示位置算出
                ViewRightLeft.Item = StakeoutRoadSelectPointView.GetRealRightLeft(DataCenter, cmp.CLLength);
                // ComposedPoint is assigned after both inputs are set, and the guide is drawn to
                // the tapped point itself rather than to a point rebuilt from the offset.
                ViewWidth.Item = (Distance)Math.Abs((double)cmp.CLLength);

                //選択点の保存
                ComposedPoint = cmp;

                //測設線、測設点の描画
                DrawLineAndIconMain(CadControl, xSection, centerCmp, cmp);
            }
        }

        /// <summary>
        /// 決定ボタンを押下時処理
        /// </summary>
        public bool DoWork()
        {
            //OffsetをDistanceで返す
            Distance offset = StakeoutRoadSelectPointView.GetRealWidth(DataCenter, ViewRightLeft.Item, ViewWidth.Item);

            //測設点を求める
            SurveyCoordinate stakeoutCoord = CalcStakeoutPoint(DataCenter, XSection, ComposedPoint, offset);

            // The point is accepted only when it was computed and StakeoutTools.CheckSelectCoord
            // approves it against the current station; otherwise nothing is stored and false is
            // returned.
            if (stakeoutCoord != null && StakeoutTools.CheckSelectCoord(stakeoutCoord, DataCenter.CurrentStation))
            {
                // The GNSS and TS stakeout measure views read this coordinate in their
                // constructors.
                Data.StakeoutCoordinate = stakeoutCoord;
                // The width is written to its stack only on success.
                ViewWidth.WriteStack();
                return true;
            }
            return false;
        }

        #endregion

        #region 内部メソッド

        /// <summary>
        /// 測設点を求める
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="xSection">横断データ</param>
        /// <param name="composedPoint">複合点</param>
        /// <param name="clLengthReal">中心線からの距離（実際の）</param>
        /// <returns>測設点</returns>
        private static SurveyCoordinate CalcStakeoutPoint(
            DataCenter dataCenter, XSection xSection, ComposedPoint composedPoint, Distance clLengthReal)
        {
            if (dataCenter != null && xSection != null)
            {
                // With no tapped point, the coordinate comes from RoadCalc at the section's
                // cumulative distance, shifted by the offset.
                if (composedPoint == null)
                {
                    //計算する
                    RoadPosition pos = RoadCalc.CalcCoordinate(dataCenter, xSection.CumulativDist, clLengthReal);
                    if (pos != null)
                    {
                        //戻り値作成
                        SurveyCoordinate ret = new SurveyCoordinate();
                        ret.Coordinate = pos.OffsetCoord;
                        // The name is built from the section name and the offset.
                        ret.PointName = StakeoutRoadSelectPointView.GetStkeoutPointName(
                            dataCenter, xSection.Name, clLengthReal);

                        //中心点を求める
                        ComposedPoint centerCmp = FindCenter(xSection);
                        // The elevation is replaced by the centre point's height when a centre
                        // exists; otherwise it keeps what RoadCalc returned.
                        if (centerCmp != null)
                        {
                            //標高は
                            ret.Coordinate = new Coordinate((double)ret.Coordinate.N, (double)ret.Coordinate.E,
                                                            (double)centerCmp.Height);
                        }
                        return ret;
                    }
                }
                else
                {
                    //戻り値作成
                    SurveyCoordinate ret = new SurveyCoordinate();
                    // A tapped point keeps its own code as its name and its own N, E and height;
                    // the offset argument is not used in this branch.
                    ret.PointName = composedPoint.Code;
                    ret.Coordinate = new Coordinate((double)composedPoint.Coordinate.N, (double)composedPoint.Coordinate.E,
                                                    (double)composedPoint.Height);

                    return ret;
                }
            }
            // Returns null when the data centre or section is missing, or when RoadCalc gives no
            // position.
            return null;
        }

        #endregion
    }
}
