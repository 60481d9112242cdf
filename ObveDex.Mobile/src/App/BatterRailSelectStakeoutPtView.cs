/*
 * Lets the user choose which composed point of a cross-section to stake out, with a right or left
 * offset from it, for the batter rail workflow. The constructor stores the shared data and builds
 * the setting list. OnInitialzeView then fills in the section name, a starting point, and the last
 * saved side and offset. OnCadControlDrawBase redraws the section and creates the CadDraw that the
 * selection handler needs, so the target icon appears and follows the selection only after it has
 * run. Tapping a point in the drawing also changes the selection. DoWork turns the choice into a
 * coordinate, saves the side and offset, and hands the coordinate to
 * BatterRailData.StakeoutCoordinate, where the measuring views pick it up.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class BatterRailSelectStakeoutPtView : BaseXSectionCadControlSelectComposedPntMapView
    {
        /// <summary>
        /// ｵﾌﾟｼｮﾝﾒﾆｭｰ項目
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary>設置点</summary>
            Station,
            BackSight = Station,
        }

        /// <summary>図面上の測設点アイコン</summary>
        private CadIconEntity m_IconEntity;

        /// <summary>法勾配のり摺り合わせ機能のデータを格納したBatterRailDataのForm</summary>
        private BatterRailData BatterRailData { get; set; }

        /// <summary>法勾配のり摺り合わせ機能の選択線情報を格納したBatterRailSelectDataのForm</summary>
        private BatterRailSelectData BatterRailSelectData { get; set; }

        /// <summary>編集に使う図形を格納したCadDrawのForm</summary>
        private CadDraw CadDraw { get; set; }

        /// <summary>現在の横断線の名称を格納したViewDetailのForm</summary>
        public ViewDetail ViewXSectionName { get; private set; }

        /// <summary>合成点を格納したViewComposedPointのForm</summary>
        public ViewComposedPoint ViewStakeoutPoint { get; set; }
        
        /// <summary>離れ量を格納したViewDistanceのForm</summary>
        public ViewDistance ViewOffset { get; set; }

        /// <summary>右引きと左引きを選択するレジスタのForm</summary>
        public ViewRightLeft ViewRightLeft { get; set; }

        /// <summary>挿入するテクストのForm</summary>
        public ViewTitle ViewHelpMessage { get; private set; }

        /// <summary>
        /// 法勾配のり摺り合わせ機能のイニシャライザ
        /// </summary>
        /// <param name="dataCenter">データセンタ</param>
        /// <param name="data">計算に使う路面縦横断の情報を格納しているRoadPlanXSectionDataのForm</param>
        /// <param name="xSection">選択して横断線起点のXSectionのForm</param>
        /// <param name="batterRailData">法勾配のり摺り合わせ機能のデータを格納しているBatterRailDataのForm</param>
        /// <param name="batterRailSelectData">法勾配のり摺り合わせ機能の図面上選択した情報を格納しているBatterRailSelectDataのForm</param>
        public BatterRailSelectStakeoutPtView(
            DataCenter dataCenter, RoadPlanXSectionData data, XSection xSection, BatterRailData batterRailData, BatterRailSelectData batterRailSelectData)
            : base(dataCenter, data)
        {
            // Stored before Initialize runs; the drawing and selection handlers read this.XSection
            // later.
            this.XSection = xSection;
            this.BatterRailData = batterRailData;
            this.BatterRailSelectData = batterRailSelectData;

            Initialize(xSection);
        }

        /// <summary>
        /// 初期化するレジスタの宣言と初期化する
        /// </summary>
        /// <param name="xSection">選択して横断線起点のXSectionのForm</param>
        private void Initialize(XSection xSection)
        {
            // ViewList holds the editable items in display order: stakeout point, side, offset,
            // help text and a spacer. ViewListTop holds only the section name.
            this.ViewList = new List<BaseViewObject>();

            this.ViewTitle = Resources.CommonTitle_StakeoutPointSelect;
            this.LayoutType = LayoutType.Setting;

            // 上部リストに設定する項目の宣言と初期化をする
            this.ViewListTop = new List<BaseViewObject>();
            this.ViewXSectionName = new ViewDetail();
            this.ViewXSectionName.TextMain = Resources.CommonRoad_XSectionName;
            this.ViewListTop.Add(this.ViewXSectionName);

            // スタック地点を変更する項目の宣言と初期化をする
            this.ViewStakeoutPoint = new ViewComposedPoint();
            this.ViewStakeoutPoint.TextMain = Resources.CommonCoordType_SO;
            // The choices are the composed points of the section passed to the constructor. Each
            // change goes to stakeoutPoint_SelectedChanged, which moves the icon in the drawing.
            this.ViewStakeoutPoint.AddRange(xSection.ComposedPoints);
            this.ViewStakeoutPoint.SelectedChanged += new EventHandler(stakeoutPoint_SelectedChanged);
            this.ViewList.Add(this.ViewStakeoutPoint);

            // 左右を変更できる項目の宣言と初期化をする
            this.ViewRightLeft = new ViewRightLeft();
            this.ViewRightLeft.TextMain = Resources.StakeoutOffset_WidthRL;
            this.ViewList.Add(this.ViewRightLeft);

            // 離れ量を変更する項目の宣言と初期化をする
            this.ViewOffset = new ViewDistance();
            this.ViewOffset.TextMain = Resources.SurveyLineOffset_OffsetWidth;
            // The offset item keeps a stack at this path; DoWork writes to it with WriteStack only
            // after a valid coordinate has been computed.
            this.ViewOffset.StackPath = StackTool.GetStackPath(null, @"BatterRail\StakeoutOffset");
            this.ViewList.Add(this.ViewOffset);

            // 操作の説明を表示する項目の宣言と初期化をする
            this.ViewHelpMessage = new ViewTitle();
            this.ViewHelpMessage.ViewControlSize = ViewControlSize.Small;
            this.ViewHelpMessage.BackColor = System.Drawing.Color.LightGray;
            // The help text is built from the same resource labels as the offset and stakeout
            // point items.
            this.ViewHelpMessage.TextMain = string.Format(Resources.BatterRailSelectStakeoutPtHelpMessage,
                Resources.SurveyLineOffset_OffsetWidth, Resources.CommonCoordType_SO);
            this.ViewList.Add(this.ViewHelpMessage);

            // 項目間の空白の宣言と初期化をする
            ViewTitle viewspace = new ViewTitle();
            viewspace.ViewControlSize = ViewControlSize.Small;
            this.ViewList.Add(viewspace);
        }

        /// <summary>
        /// ビューが初期化された後に呼ばれMethodListに登録されているメソッド
        /// </summary>
        public override void OnInitialzeView()
        {
            base.OnInitialzeView();

            if (this.XSection != null)
                this.ViewXSectionName.TextData = this.XSection.Name;

            // Starts on the composed point at the slope start of the selected line when one can be
            // found; otherwise the first entry of the list is picked.
            ComposedPoint cp = null;
            if (GetComposedPointFromMapCoord(this.BatterRailSelectData, this.XSection, ref cp))
                this.ViewStakeoutPoint.Item = cp;
            else
                this.ViewStakeoutPoint.SelectFirstStackList();

            // Side and offset come from the saved settings, so the values last stored by DoWork
            // reappear; when nothing is stored they read as Right and 0.
            BatterRailSelectPrmIO batterRailselectPrm = new BatterRailSelectPrmIO();
            batterRailselectPrm.Read();
            this.ViewRightLeft.Item = batterRailselectPrm.RightLeft;
            this.ViewOffset.Item = batterRailselectPrm.Offset;
        }

        /// <summary>
        /// BatterRailSelectDataの線情報から計算し、BatterRailSelectStakeoutPtViewに挿入する合成点情報を取得する
        /// </summary>
        /// <param name="batterRailelectData">計算に使うBatterRailSelectDataのForm</param>
        /// <param name="xSection">計算に使う横断線のXSectionのForm</param>
        /// <param name="cp">ref返り値で合成点のForm</param>
        /// <returns>合成点の算出に成功したら真、そうでなかったら偽を返す</returns>
        private static bool GetComposedPointFromMapCoord(BatterRailSelectData batterRailelectData, XSection xSection, ref ComposedPoint cp)
        {
            // A selected line is required. Its slope start LineBaseCoord_Local is mapped back to a
            // composed point of the section, and a null result counts as failure.
            if ((batterRailelectData != null) && (batterRailelectData.SelectedLine != null))
            {
                cp = FormCtrlCadDraw.GetComposedPointFromMapCoord(batterRailelectData.LineBaseCoord_Local, xSection);
                return cp != null;
            }
            return false;
        }

        /// <summary>
        /// BatterRailSelectStakeoutPtViewの上部リスト設定
        /// </summary>
        /// <param name="data">Formで指定したオブジェクト</param>
        /// <param name="index">リストの指定</param>
        /// <param name="viewList">ビューオブジェクトリスト</param>
        /// <returns>常に真を返す</returns>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            // Returns true without adding anything to viewList.
            return true;
        }

        /// <summary>
        /// BatterRailSelectStakeoutPtViewのキャド作図のイニシャライザ
        /// </summary>
        /// <param name="cadcontrol">XSectionのキャドコントロール</param>
        public override void OnCadControlDrawBase(CadControl cadcontrol)
        {
            // Only a cross-section control with a known section is drawn; otherwise nothing
            // happens and CadDraw keeps its previous value.
            XSectionCadControl xcadControl = cadcontrol as XSectionCadControl;
            XSection xSection = this.XSection;

            if ((xcadControl != null) && (xSection != null))
            {
                this.CadDraw = new CadDraw(xcadControl);

                // The icon reference is dropped before all entities are deleted, so the handler
                // call below draws a new icon instead of editing one that is no longer in the
                // drawing.
                this.m_IconEntity = null;
                xcadControl.DeleteEntityAll();

                xcadControl.SetupData(this.XSection);
                // Called directly so that the icon is placed on the current selection right after
                // the redraw.
                stakeoutPoint_SelectedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// キャド上で横断点を選択してBatterRailSelectStakeoutPtView上のスタック地点を変更する
        /// </summary>
        /// <param name="entList">メソッド実行対象の図形資源リスト</param>
        /// <param name="me">マウスイベント</param>
        /// <returns>本メソッドでは常に偽しか返さない</returns>
        public override bool OnSetEntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {
            if (entList != null)
            {
                // Every point entity in the list is matched against the section. When several
                // match, the last one becomes the selection, and each match plays the pick sound.
                foreach (CadEntity entity in entList)
                {
                    if (entity.Type == CadEntity.EntityType.Point)
                    {
                        CadPointEntity cpEntity = entity as CadPointEntity;
                        if (cpEntity != null)
                        {
                            CadPointEntity pt = cpEntity;
                            if (entList != null)
                            {
                                ComposedPoint cmp = FindItemFormCoord(this.XSection, pt);
                                if (cmp != null)
                                {
                                    this.ViewStakeoutPoint.Item = cmp;
                                    Sound.Play(Sound.CommonSound.Pic);
                                }
                            }
                        }
                    }
                }
            }
            // Always false, whether or not a point was matched.
            return false;
        }

        /// <summary>
        /// キャドControlで選択した座標から最寄りの横断合成点を算出
        /// </summary>
        /// <param name="xSection">対象の横断線データ</param>
        /// <param name="pt">選択座標</param>
        /// <returns>算出した横断合成点</returns>
        private static ComposedPoint FindItemFormCoord(XSection xSection, CadPointEntity pt)
        {
            if ((xSection != null) && (xSection.ComposedPoints != null))
            {
                foreach (ComposedPoint item in xSection.ComposedPoints)
                {
                    // Returns the first composed point whose map coordinate equals the tapped
                    // location under RoundCalc.Equals. No nearest-point search is done, so a
                    // location that matches no point gives null.
                    if (RoundCalc.Equals(FormCtrlCadDraw.GetMapCoord(item, xSection), pt.Location))
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// BatterRailSelectStakeoutPtViewのスタック地点を変更した時のメソッド
        /// </summary>
        /// <param name="sender">呼び出し元のオブジェクト</param>
        /// <param name="e">BatterRailSelectStakeoutPtViewのスタック地点を変更した時のメソッドを呼び出したイベント</param>
        void stakeoutPoint_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                // Does nothing until OnCadControlDrawBase has created CadDraw, or while no point
                // is selected.
                if (this.ViewStakeoutPoint.Item != null && this.CadDraw != null && this.XSection != null)
                {
                    Coordinate pos = FormCtrlCadDraw.GetMapCoord(this.ViewStakeoutPoint.Item, this.XSection);
                    // The first call draws the target icon; later calls move the same entity and
                    // pass it to CadDraw.EditEntity.
                    if (this.m_IconEntity == null)
                        this.m_IconEntity = this.CadDraw.DrawIcon(Resource.Drawable.Targetpo, pos);
                    else
                    {
                        this.m_IconEntity.Location = pos;
                        this.CadDraw.EditEntity(this.m_IconEntity);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while drawing is shown in a message box instead of leaving the
                // handler.
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 合成点の左右の離れ量から、選択した横断線位置のオフセット値として離れ量を取得しBatterRailData.StakeoutCoordinateに記入する
        /// </summary>
        /// <returns>合成点の左右の離れ量からの離れ量の算出に成功したら真、そうでなかったら偽を返す</returns>
        public bool DoWork()
        {
            bool isRight = (this.ViewRightLeft.Item == RightLeft.Right);
            SurveyCoordinate coord = CalcStakeoutCoord(this.DataCenter, this.XSection, isRight, this.ViewOffset.Item, this.ViewStakeoutPoint.Item);
            // Settings are saved and StakeoutCoordinate is set only when a coordinate was computed
            // and CheckSelectCoord accepts it with the current station. Otherwise nothing changes
            // and false is returned.
            if ((coord != null) && StakeoutTools.CheckSelectCoord(coord, this.DataCenter.CurrentStation))
            {
                BatterRailSelectPrmIO batterRailselectPrm = new BatterRailSelectPrmIO();
                batterRailselectPrm.Read();
                batterRailselectPrm.RightLeft = this.ViewRightLeft.Item;
                batterRailselectPrm.Offset = this.ViewOffset.Item;
                batterRailselectPrm.Write();
                this.BatterRailData.StakeoutCoordinate = coord;

                this.ViewOffset.WriteStack();
                return true;
            }
            return false;
        }

        /// <summary>
        /// オフセット値から、valueの座標を計算しSurveyCoordinateのFormで返す
        /// </summary>
        /// <param name="dataCenter">データセンタ</param>
        /// <param name="xSection">対象の横断線XSectionのForm</param>
        /// <param name="isRight">右引きか否かの整合値</param>        
        /// <param name="inputoffset">オフセット値</param>
        /// <param name="targetPoint">補正対象点</param>
        /// <returns>オフセット値を加味したSurveyCoordinateのForm</returns>
        private static SurveyCoordinate CalcStakeoutCoord(DataCenter dataCenter, XSection xSection, bool isRight, Distance inputoffset, ComposedPoint targetPoint)
        {
            if ((dataCenter != null) && (xSection != null) && (targetPoint != null))
            {
                // Right keeps the entered offset and left negates it: left 1.0 becomes -1.0.
                Distance offset = isRight ? inputoffset : -inputoffset;

                Coordinate datumPt = new Coordinate();
                datumPt = targetPoint.Coordinate;
                // A zero offset uses the composed point's own coordinate.
                if (offset != 0.0)
                {
                    // The new position is taken along the cross-section at the point's center-line
                    // distance plus the offset: a CLLength of 3.0 with an offset of -1.0 gives
                    // 2.0. The height is copied from the composed point, and when RoadCalc returns
                    // null the composed point's coordinate is kept.
                    Distance addlength = targetPoint.CLLength + offset;
                    var val = RoadCalc.CalcCoordinate(dataCenter, xSection.CumulativDist, addlength);
                    if (val != null)
                    {
                        datumPt = val.OffsetCoord;
                        datumPt.Z = targetPoint.Coordinate.Z;
                    }
                }
                else
                    datumPt = targetPoint.Coordinate;

                // The composed point's code becomes the point name, which the measuring views put
                // into their title message.
                return new SurveyCoordinate() { Coordinate = datumPt, PointName = targetPoint.Code };
            }

            return null;
        }
       
        /// <summary>
        /// 本メソッドでは未使用
        /// </summary>
        /// <param name="entList">メソッド実行対象の図形資源リスト</param>
        /// <param name="me">マウスイベント</param>
        /// <param name="func">本メソッドでは未使用</param>
        public override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me, EventHandler func)
        {
        }

        /// <summary>
        /// 本メソッドでは未使用
        /// </summary>
        /// <param name="cadControl">削除したいCadControl</param>
        public override void OnDeleteLayer(CadControl cadControl)
        {
        }

        /// <summary>
        /// オプションメニューのアイテムをセットするメソッド
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                List<SelectItemData> id = new List<SelectItemData>();
                // The station setup entry is offered only when the connected instrument is not
                // GNSS.
                if (!ConnectInstrumnetStylePrmIO.IsGNSS)
                {
                    SelectItemData.AddMenuItem<OptionMenuItem>(Resources.MainMenu_StationSetup, OptionMenuItem.Station, ref id);
                }
                return id;
            }
        }
        
        /// <summary>
        /// 法勾配のり摺り合わせ機能の選択データ情報のIO
        /// </summary>
        private class BatterRailSelectPrmIO
        {
            /// <summary>
            /// 指定したオブジェクトの初期値
            /// </summary>
            private class DefaultValue
            {

                /// <summary>初期化のオフセット値</summary>
                public static readonly Distance Offset = 0.0;

                /// <summary>初期化のRightLeft値</summary>
                public static readonly RightLeft RightLeft = RightLeft.Right;
            }

            /// <summary>レジスタのオフセット値</summary>
            private const string RegOffset = "Offset";

            /// <summary>右引きと左引きのどちらを選択したのか</summary>
            public RightLeft RightLeft { get; set; }

            /// <summary>オフセット値</summary>
            public Distance Offset { get; set; }

            /// <summary>
            /// レジスタからデータを読み込み、それぞれのレジスタに値を格納する
            /// </summary>
            public void Read()
            {
                // One signed value stores both settings: its sign gives the side and its magnitude
                // the offset. A stored -1.5 reads as Left, 1.5; a stored 0 reads as Right, 0.
                Distance value = RegistryMgr.GetValue(RegKeyName, RegOffset, DefaultValue.Offset);
                RightLeft = (((double)value >= 0.0) ? RightLeft.Right : RightLeft.Left);
                Offset = (Distance)Math.Abs((double)value);
            }

            /// <summary>
            /// レジスタにデータを書き込む
            /// </summary>
            public void Write()
            {
                // Reverses Read: Left with 2.0 is stored as -2.0. Left with 0 is stored as 0 and
                // therefore reads back as Right.
                Distance value = (Distance)(((this.RightLeft == RightLeft.Right) ? 1.0 : -1.0) * Math.Abs((double)this.Offset));
                RegistryMgr.SetValue(RegKeyName, RegOffset, value, DefaultValue.Offset);
            }

            /// <summary>
            /// レジスタキー名
            /// </summary>
            private static string RegKeyName
            {
                get
                {
                    return @"App\BatterRail";
                }
            }
        }
    }
}
