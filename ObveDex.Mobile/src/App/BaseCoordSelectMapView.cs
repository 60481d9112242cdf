/*
 * Shows a map where the user picks a survey coordinate by tapping a point, and keeps that pick as
 * the selection, marked with a target icon on its own layer. OnCadControlDrawBase drives DrawBase,
 * which binds a fresh CadDraw to the road CAD control and draws coordinates and stations; under
 * set conditions it also draws a dotted circle of Radius around CoordCenterPoint with an
 * instrument icon. A tap goes through SetEntitySelected, which resolves the tapped point entity to
 * a coordinate through FindCoordMain and the nested FindSurveyCoordinate lookup, then redraws the
 * selection with SetSelectDataToIcon. A draw pass must set CadDraw before a selection can be
 * drawn, because the drawing helpers return false on a null CadDraw. Coordinate and
 * ToStringCoordinate expose the current selection, the latter as tab-separated label lines for a
 * toast, and OnDeleteLayer removes both private layers.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 座標設定マップ画面の基底クラス。
    /// </summary>
    public class BaseCoordSelectMapView : BaseDetailMapView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private BaseCoordSelectMapView()
        {
            //
            //　画面仕様で、Option MenuにStation Setupがありません。
            //　STATIC座標設定でスタックエラーが発生したので修正。
            //　stakoverflowが発生していたのは、このFalseだったため。
            //
            UseStationSetupOptionMenu = false;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        public BaseCoordSelectMapView(DataCenter dataCenter)
            : base(dataCenter, null, RoadCadControl.Type.Road)
        {
            //
            //　画面仕様で、Option MenuにStation Setupがありません。
            //　STATIC座標設定でスタックエラーが発生したので修正。
            //　stakoverflowが発生していたのは、このFalseだったため。
            //
            UseStationSetupOptionMenu = false;
            //　8台座標リストで座標セレクト選択時マップ表示できない現象⇒SearchPointTypeの初期値が未設定だったが為発生。
            SearchPointType = CoordSelectModule.Type.AllPoint;
        }
        /// <summary>
        /// Layer for the selected point's marker only; it is deleted and recreated before each
        /// selection is drawn, so only the latest selection's marker stays on it.
        /// </summary>
        private const string m_LayerName = "MapSelect";
        /// <summary>
        /// Starts as DataEmpty, which keeps the instrument circle off until a radius is assigned.
        /// </summary>
        private Distance m_Radius = Distance.DataEmpty;
        /// <summary>
        /// Separate layer for the instrument circle and icon; DrawCircleFromInstrument clears and
        /// rebuilds it, and OnDeleteLayer removes it.
        /// </summary>
        private string m_SationLayerName = "MapSelectStation";

        /// <summary>
        /// クラス
        /// </summary>
        private class CoordSelectData
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            public CoordSelectData()
            {
                // Starts with its own SurveyCoordinate, so Coordinate returns an object rather
                // than null whenever SelectData exists, including when SetSelectDataToIconMain
                // skips drawing and leaves this one in place.
                this.SurveyCoordinate = new SurveyCoordinate();
            }
            /// <summary>
            /// SurveyCoordinate
            /// </summary>
            public SurveyCoordinate SurveyCoordinate { get; set; }
            /// <summary>
            /// CadIconEntity
            /// </summary>
            public CadIconEntity CadIconEntity { get; set; }
            /// <summary>
            /// CadPointEntity
            /// </summary>
            public CadPointEntity CadPointEntity { get; set; }
        }

        #region Properties
        /// <summary>
        /// Current pick; null until a tap resolves to a point, and set back to null when a tap
        /// resolves to none.
        /// </summary>
        private CoordSelectData SelectData { get; set; }
        /// <summary>
        /// Instrument icon and circle entities from the last DrawCircleFromInstrument call; this
        /// class only assigns them.
        /// </summary>
        private CadIconEntity InstIconEntity { get; set; }
        private CadCircleEntity InstCircleEntity { get; set; }
        /// <summary>
        /// Cadデータ
        /// </summary>
        public CadDraw CadDraw { get; set; }
        /// <summary>
        /// 座標
        /// </summary>
        public SurveyCoordinate Coordinate
        {
            get
            {
                // Null before any selection and after a tap that hits no resolvable point; for a
                // CoordID 0 pick it returns the emptied coordinate, not null.
                if (SelectData != null)
                {
                    return SelectData.SurveyCoordinate;
                }
                return null;
            }
        }
        /// <summary>
        /// 計算またはRadius検出で使用する中心座標（＝Instrument座標）
        /// </summary>
        public SurveyCoordinate CoordCenterPoint { get; set; }
        /// <summary>
        /// 距離
        /// </summary>
        public Distance Radius
        {
            get
            {
                return m_Radius;
            }
            set
            {
                // Radiusを設定したら、Instrumentを中心としたRadiusを円で表示する。
                m_Radius = value;
                // The flag follows the value: any radius other than DataEmpty allows the circle in
                // the next DrawBase pass, and assigning DataEmpty turns it off.
                VisibleCircleFromInstrument = m_Radius != Distance.DataEmpty;
            }
        }
        /// <summary>
        /// 距離を円形で見えるようにするか
        /// </summary>
        private bool VisibleCircleFromInstrument { get; set; }
        /// <summary>
        /// オプションメニューのデータ
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                // The list is built fresh on each read, so changes to UseStationSetupOptionMenu or
                // UseSelectDelete show on the next read. The order is Station Setup (when
                // enabled), New, the search item mapped to Settings, then Delete (when enabled).
                var menus = new List<SelectItemData>();
                if (UseStationSetupOptionMenu)
                {
                    SelectItemData.AddMenuItem(Resources.MainMenu_StationSetup, OptionMenuItem.StationSetup, ref menus);
                }
                SelectItemData.AddMenuItem(Resources.CommonCaption_New, OptionMenuItem.New, ref menus);
                SelectItemData.AddMenuItem(Resources.Communications_Search, OptionMenuItem.Settings, ref menus);
                if (UseSelectDelete)
                {
                    SelectItemData.AddMenuItem(Resources.CommonMenuItem_Deletes, OptionMenuItem.Delete, ref menus);
                }
                return menus;
            }
        }
        /// <summary>
        /// Option Menu設定
        /// </summary>
        public bool UseStationSetupOptionMenu { get; set; }
        /// <summary>
        /// Select_Deleteの表示フラグ
        /// </summary>
        public bool UseSelectDelete { get; set; }
        /// <summary>
        /// ポップアップメニューひな形データ
        /// </summary>
        public override List<SelectItemData> PopupMenuMap
        {
            get
            {
                // Starts from the rotate, scale and point-name items. The four point-list types
                // below also get the coordinate cross-section items, while any other
                // SearchPointType, such as CenterPoint, keeps only the base items.
                var menus = GetPopupMenuMap_RotateScalePointName();
                // 座標系を切り替え
                switch (SearchPointType)
                {
                    case CoordSelectModule.Type.AllPoint:
                    case CoordSelectModule.Type.ControlAndBMPoint:
                    case CoordSelectModule.Type.ControlPoint:
                    case CoordSelectModule.Type.BMPoint:
                        {
                            var menusBuilder = GetPopupMenuMap_CoordXSection();
                            menus.AddRange(menusBuilder);
                            break;
                        }
                }
                return menus;
            }
        }
        #endregion

        #region Publics
        /// <summary>
        /// 削除対象座標取得チェック
        /// </summary>
        /// <returns>取得OK：True、取得失敗</returns>
        public bool CheckDeletableCoordinate()
        {
            // A true result from DataCenter.SetDeleteCoordList passes straight through. A false
            // result shows the no-deletable-data warning and returns false.
            if (this.DataCenter.SetDeleteCoordList())
            {
                //削除対象座標の取得に成功した。
                return true;
            }
            MesBox.ShowWarning(Resources.DataOperationMessage_NoDeletableData);
            return false;
        }
        #endregion

        #region CAD
        /// <summary>
        /// Returns false without drawing when either argument is null. Otherwise it replaces
        /// CadDraw with a new one bound to the control, so every draw pass resets it. It then draws
        /// coordinates, sets layer visibility for the current SearchPointType, adds the instrument
        /// circle when allowed, and draws stations last.
        /// </summary>
        private bool DrawBase(DataCenter dataCenter, ref RoadCadControl roadCadControl)
        {
            if (dataCenter == null || roadCadControl == null)
            {
                return false;
            }
            this.CadDraw = new CadDraw(roadCadControl);
            roadCadControl.DrawCoordinate(dataCenter);
            roadCadControl.SetVisibleCoordinateLayer(true, SearchPointType);

            // カスタム計画用の距離表示。
            if (VisibleCircleFromInstrument
                && dataCenter.JobInfo.JobType == JobType.Muramasa
                && SearchPointType == CoordSelectModule.Type.ControlAndBMPoint) // 座標一覧＜＜切替＞＞で コントロールポイント＆BM（文字列：Control Pt&BM）が選択されている状態のみ。
            {
                // Reached only when three conditions all hold: a Radius other than DataEmpty, a
                // Muramasa job, and the ControlAndBMPoint list type.
                DrawCircleFromInstrument(CoordCenterPoint, Radius, roadCadControl);
            }
            roadCadControl.DrawStation(dataCenter);
            return true;
        }

        /// <summary>
        /// Takes the center and radius as arguments rather than reading the properties. It draws
        /// only when the center exists, the radius is not DataEmpty, the control is present and
        /// IsExist2D reports 2D values for the center.
        /// </summary>
        private void DrawCircleFromInstrument(SurveyCoordinate coordCenterPoint, Distance radius, RoadCadControl roadCadControl)
        {
            // Instrument Setup側で Optionsの切替画面での半径が適用できない不具合修正の為、引数を受ける
            if (coordCenterPoint != null
                && radius != Distance.DataEmpty
                && roadCadControl != null
                && coordCenterPoint.IsExist2D())
            {
                // Clearing the station layer first drops any circle and icon from an earlier call,
                // so repeated draw passes do not stack them.
                CreateLayerMain(CadDraw, m_SationLayerName);
                // Zooms to the full extent and captures that viewport, draws the blue dotted
                // circle and the TS icon, then restores the captured viewport.
                roadCadControl.ZoomExtent();
                var savedViewport = roadCadControl.GetCurrentViewport();
                InstCircleEntity = CadDraw.DrawCircle(coordCenterPoint, radius,
                    CadDraw.CadDrawColor.Blue,
                    CadEntity.LineStyle.DOT);// Cad画面の赤い円が表示された為作成。
                InstIconEntity = CadDraw.DrawIcon(Resource.Drawable.TS, coordCenterPoint); // Instrumentアイコンを表示
                roadCadControl.ZoomWindow(savedViewport);
            }
        }

        /// <summary>
        /// タップした座標を選択状態にする処理
        /// </summary>
        /// <param name="entList">OnClickされた場所に存在するEntityのリスト</param>
        /// <param name="me">post value</param>
        /// <param name="sound">効果音フラグ</param>
        /// <returns>True:The selected item is visible</returns>
        public bool SetEntitySelected(List<CadEntity> entList, MouseEventArgs me, bool sound)
        {
            // Scans the tapped entities in list order and stops at the first point entity that
            // FindCoord resolves. Its coordinate is drawn as the selection and that draw result is
            // returned, with the pick sound played on request, whether or not the draw succeeded.
            if (entList != null)
            {
                foreach (CadEntity ent in entList)
                {
                    if (ent.Type == CadEntity.EntityType.Point)
                    {
                        CadPointEntity pt = ent as CadPointEntity;

                        if (pt != null)
                        {
                            CadPointEntity cadPt = pt;
                            SurveyCoordinate coordinate = new SurveyCoordinate();
                            if (FindCoord(cadPt, ref coordinate))
                            {
                                var ret = SetSelectDataToIcon(coordinate);
                                if (sound)
                                {
                                    Sound.Play(Sound.CommonSound.Pic);
                                }
                                return ret;
                            }
                        }
                    }
                }
            }

            // Reached when the list is null or no point entity resolves. Only SelectData is
            // cleared here; the selection layer is not touched.
            SelectData = null;
            return false;
        }

        /// <summary>
        /// 座標データを検索する
        /// </summary>
        /// <param name="pt">検索条件ポイントエンティティ</param>
        /// <param name="coordinate">現在座標</param>
        /// <returns>検索されたらTrue</returns>
        private bool FindCoord(CadPointEntity pt, ref SurveyCoordinate coordinate)
        {
            // Sort attributes are always read for the AllPoint type, whatever the current
            // SearchPointType, so IsUseLayer applies the AllPoint layer switches. The current
            // SelectData is passed so that a tap on the existing marker can re-select it.
            var sortItemData = new SortItemData();
            sortItemData.ReadSortAttribute(CoordSelectModule.Type.AllPoint);
            return FindCoordMain(this.DataCenter, SelectData, pt, m_LayerName, sortItemData, ref coordinate);
        }
        /// <summary>
        /// 座標データを検索する。(共通化)
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="coordSelectData">接続している座標データ、Selectされた座標データ</param>
        /// <param name="pt">検索条件ポイントエンティティ</param>
        /// <param name="layerName">描画しているレイヤー名</param>
        /// <param name="sortItemData">ソート対象のアイテム※ライン単位で表示要否を持つ</param>
        /// <param name="coordinate">現在座標</param>
        /// <returns>検索されたらTrue</returns>
        private static bool FindCoordMain(DataCenter dataCenter, CoordSelectData coordSelectData, CadPointEntity pt, string layerName, SortItemData sortItemData, ref SurveyCoordinate coordinate)
        {
            // Takes one of two routes. A point on the selection layer counts only when its
            // DataHandle equals the current selection's CoordID; that coordinate is then passed to
            // Copy. A point on any other layer must pass IsUseLayer, be found by
            // FindSurveyCoordinate and be visible. Every other case, including null inputs or an
            // empty layer name, returns false.
            if (dataCenter != null && pt != null && !string.IsNullOrEmpty(layerName))
            {
                if (pt.Layer == layerName)
                {
                    // 今あるアイコンをタップした
                    if (coordSelectData != null && pt.DataHandle == coordSelectData.SurveyCoordinate.CoordID)
                    {
                        coordinate.Copy(coordSelectData.SurveyCoordinate);
                        return true;
                    }
                }
                else if (IsUseLayer(RoadCadControl.GetLayerTypeFromString(pt.Layer), sortItemData))
                {
                    var finder = new FindSurveyCoordinate(dataCenter);
                    var acquiredCoordinate = finder.Find(pt);
                    if (acquiredCoordinate != null)
                    {
                        // A point found in the lists is still rejected when the entity's Vsible
                        // flag is false.
                        if (pt.Vsible) // p18000128_001 レイヤOffでもStatic座標設定で表示可能な座標を表示可能にしてしまうため追加。
                        {
                            coordinate.Copy(acquiredCoordinate);
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// ソート対象を返す
        /// </summary>
        /// <param name="type">レイヤの型</param>
        /// <param name="sortItem">ソートアイテム</param>
        /// <returns>対象判別結果 表示対象 = true 非表示対象 = false</returns>
        private static bool IsUseLayer(RoadCadControl.LayerType type, SortItemData sortItem)
        {
            // Each coordinate layer type maps to one switch in the sort attributes, and a cleared
            // switch gives false. EM, Mid and IP share the UseEM switch, and any layer type not
            // listed falls through to true.
            switch (type)
            {
                case RoadCadControl.LayerType.CoordinateCC:
                    if (!sortItem.UseCC)
                    {
                        return false;
                    }
                    break;
                case RoadCadControl.LayerType.CoordinateSS:
                    if (!sortItem.UseSS)
                    {
                        return false;
                    }
                    break;
                case RoadCadControl.LayerType.CoordinateSS_GNSS:
                    if (!sortItem.UseSS_GNSS)
                    {
                        return false;
                    }
                    break;
                case RoadCadControl.LayerType.CoordinateUDF:
                    if (!sortItem.UseUDF)
                    {
                        return false;
                    }
                    break;
                case RoadCadControl.LayerType.CoordinateBM:
                    if (!sortItem.UseBM)
                    {
                        return false;
                    }
                    break;
                case RoadCadControl.LayerType.CoordinateCP:
                    if (!sortItem.UseCP)
                    {
                        return false;
                    }
                    break;
                case RoadCadControl.LayerType.CoordinateCP_GNSS:
                    if (!sortItem.UseCP_GNSS)
                    {
                        return false;
                    }
                    break;
                case RoadCadControl.LayerType.CoordinateEM:
                case RoadCadControl.LayerType.CoordinateMid:
                case RoadCadControl.LayerType.CoordinateIP:
                    if (!sortItem.UseEM)
                    {
                        return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// 座標をもとにアイコンを表示する
        /// </summary>
        /// <param name="coordinate">座標</param>
        /// <returns>表示できたらTrue</returns>
        private bool SetSelectDataToIcon(SurveyCoordinate coordinate)
        {
            // A null coordinate returns false and keeps the current selection.
            if (coordinate != null)
            {
                var data = SelectData;
                // The ref local receives the new selection, and SelectData is replaced only when
                // the main routine returns true.
                if (SetSelectDataToIconMain(coordinate, this.CadDraw, m_LayerName, ref data))
                {
                    //描画できた
                    SelectData = data;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 座標をもとにアイコンを表示する(共通化)
        /// </summary>
        /// <param name="coord">座標</param>
        /// <param name="cadDraw">CadDraw</param>
        /// <param name="layerName">マップのレイヤー</param>
        /// <param name="coordSelectData">選択データ</param>
        /// <returns>描画できた</returns>
        private static bool SetSelectDataToIconMain(SurveyCoordinate coord, CadDraw cadDraw, string layerName, ref CoordSelectData coordSelectData)
        {
            // Clears and recreates the selection layer, then builds a new selection according to
            // CoordID. A CoordID of 0 gives no entities and an emptied coordinate. A negative ID
            // draws a point plus a target icon, and a positive ID draws only the icon. In both
            // nonzero cases a set CoordTypeUncalcBeforeAxisPerp bit skips drawing and leaves the
            // constructor's coordinate, yet true is still returned.
            if (coord != null && cadDraw != null && !string.IsNullOrEmpty(layerName))
            {
                CreateLayerMain(cadDraw, layerName);
                var coordSelect = new CoordSelectData();

                // Example: CoordID 5 with the uncalculated bit clear gets a target icon only,
                // while CoordID -3 also gets a drawn point.
                if (coord.CoordID == 0)
                {
                    coordSelect.CadPointEntity = null;
                    coordSelect.CadIconEntity = null;
                    coordSelect.SurveyCoordinate.Empty();
                }
                else if (coord.CoordID < 0)
                {
                    if ((coord.Type & SurveyCoordinate.CoordAttributes.CoordTypeUncalcBeforeAxisPerp) <= 0)// Axis Perpで アイコン重なり発生のため追加。
                    {
                        coordSelect.CadPointEntity = cadDraw.DrawPoint(coord);
                        coordSelect.CadIconEntity = cadDraw.DrawIcon(Resource.Drawable.Targetpo, coord);
                        coordSelect.SurveyCoordinate = coord;
                    }
                }
                else
                {
                    //ペイント Axis Perpで 表示非表示の状態でアイコン重なりが発生するため修正。不具合：◆アイコン表示中◆ に 現在地アイコンが重なる。
                    if ((coord.Type & SurveyCoordinate.CoordAttributes.CoordTypeUncalcBeforeAxisPerp) <= 0)// Axis Perpで アイコン重なり発生のため追加。
                    {
                        coordSelect.CadIconEntity = cadDraw.DrawIcon(Resource.Drawable.Targetpo, coord);
                        coordSelect.SurveyCoordinate = coord;
                    }
                }

                // The caller's selection is replaced in every branch, including the CoordID 0 case
                // and the case where drawing is skipped.
                coordSelectData = coordSelect;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 表示レイヤーを準備する
        /// </summary>
        public void CreateLayer()
        {
            // Clears the selection layer and removes any drawn marker; SelectData itself is not
            // changed here.
            CreateLayerMain(this.CadDraw, m_LayerName);
        }
        /// <summary>
        /// 表示レイヤーを準備する(共通化)
        /// </summary>
        /// <param name="cadDraw">CadDraw</param>
        /// <param name="layerName">マップのレイヤー</param>
        /// <returns>表示レイヤーを準備できた</returns>
        private static bool CreateLayerMain(CadDraw cadDraw, string layerName)
        {
            // Deletes before creating, so the named layer always starts empty. Does nothing and
            // returns false when cadDraw is null or the name is empty.
            if (cadDraw != null && !string.IsNullOrEmpty(layerName))
            {
                cadDraw.DeleteLayer(layerName);
                cadDraw.CreateLayer(layerName);
                return true;
            }
            return false;
        }
        #endregion

        #region Orveride
        /// <summary>
        /// 画面に表示するためのデータを取得する
        /// </summary>
        /// <param name="data">画面に表示するデータ元</param>
        /// <param name="index">選択されているアイテムのインデックス</param>
        /// <param name="viewList">取得したデータを入れるリスト</param>
        /// <returns>操作の成否</returns>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            return false;
        }
        /// <summary>
        /// アプリ側でやりたい描画を行う
        /// </summary>
        /// <param name="cadcontrol">CadControl</param>
        public override void OnCadControlDrawBase(CadControl cadcontrol)
        {
            try
            {
                // A control that is not a RoadCadControl is ignored, so nothing is drawn for it.
                RoadCadControl roadCadControl = cadcontrol as RoadCadControl;
                if (roadCadControl != null)
                {
                    var road = roadCadControl;
                    DrawBase(this.DataCenter, ref road);
                    // DrawBase takes the control by ref, and the reference left after the call is
                    // stored in RoadCadControl.
                    this.RoadCadControl = road;
                }
            }
            catch (Exception ex)
            {
                // Any exception raised during drawing is shown to the user instead of propagating
                // to the CAD control.
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 終了時にレイヤを削除する
        /// </summary>
        /// <param name="roadCadControl">RoadCadControl</param>
        public override void OnDeleteLayer(CadControl roadCadControl)
        {
            // Both private layers are removed through the stored CadDraw.
            DeleteLayerMain(this.CadDraw, m_LayerName);
            DeleteLayerMain(this.CadDraw, m_SationLayerName);
        }
        /// <summary>
        /// 終了時にレイヤを削除する(共通化)
        /// </summary>
        /// <param name="cadDraw">CadDraw</param>
        /// <param name="layerName">マップのレイヤー</param>
        /// <returns>レイヤを削除できた</returns>
        private static bool DeleteLayerMain(CadDraw cadDraw, string layerName)
        {
            // Unlike CreateLayerMain, this does not check the layer name; only a null cadDraw
            // returns false.
            if (cadDraw != null)
            {
                cadDraw.DeleteLayer(layerName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// アプリケーション側で存在しているポイントをクリックしたときの処理
        /// </summary>
        /// <param name="entList">OnClickされた場所に存在するEntityのリスト</param>
        /// <param name="me">マウスイベント</param>
        /// <param name="func">処理終了後に飛ぶ元画面/FormClosed</param>
        public override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me, EventHandler func)
        {
        }

        /// <summary>
        /// 表示データを作成する
        /// </summary>
        public override void OnGetViewData()
        {
        }

        /// <summary>
        /// 座標をList表示にして返す。
        /// </summary>
        protected override string OnCreateShowToastMessage()
        {
            //　8台に表示していない設定画面などにも 座標をToast表示するため追加。
            //  8台は座標一覧、画面ViewChangeボタンで行き来できるため必要な対策。
            var prm = new CoordinateResources();
            // With nothing selected, Coordinate is null and ToStringCoordinate returns an empty
            // string.
            return ToStringCoordinate(this.Coordinate, prm);
        }

        /// <summary>
        /// Builds up to four parts in the form label, two tabs, value: point name, first axis,
        /// second axis and, only when Z has a value, third axis. A CRLF separates the parts, and
        /// the last part has none. A part whose label or value is empty is dropped entirely, and
        /// null inputs give an empty string.
        /// </summary>
        public static string ToStringCoordinate(SurveyCoordinate coord, CoordinateResources prm)
        {
            if (coord != null && prm != null)
            {
                var pointName = GetString(Resources.CommonDetail_PointName + ":", coord.PointName);
                var first = GetString(prm.GetLabelFirstAxis(), AppResources.ToString(prm.GetCoordinateFirst(coord), false));
                // The second axis ends in CRLF only when a third part follows. Example: with no Z
                // the result is the name line, then the first-axis line, then the second axis
                // without a trailing break.
                var second = GetString(prm.GetLabelSecondAxis(), AppResources.ToString(prm.GetCoordinateSecond(coord), false), coord.Coordinate.Z.HasValue);
                string third = string.Empty;
                if (coord.Coordinate.Z.HasValue)
                {
                    third = GetString(prm.GetLabelThird(), AppResources.ToString(prm.GetCoordinateThird(coord), false), false);
                }
                return pointName + first + second + third;
            }
            return string.Empty;
        }
        /// <summary>
        /// The two-argument form always appends CRLF.
        /// </summary>
        private static string GetString(string strTitle, string strData)
        {
            return GetString(strTitle, strData, true);
        }
        private static string GetString(string strTitle, string strData, bool addCRLF)
        {
            // An empty title or value yields an empty string, so the line is left out rather than
            // shown with a blank value.
            if (!string.IsNullOrEmpty(strTitle) && !string.IsNullOrEmpty(strData))
            {
                var ret = string.Format("{0}\t\t{1}", strTitle, strData);
                if (addCRLF)
                {
                    ret += "\r\n";
                }
                return ret;
            }
            return string.Empty;
        }
        #endregion

        /// <summary>
        /// 座標名検索
        /// </summary>
        public class FindSurveyCoordinate
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="instance">DBManager</param>
            public FindSurveyCoordinate(DataCenter instance)
            {
                // Holds the DataCenter so that the instance Find can delegate to the static
                // lookup.
                this.DataCenter = instance;
            }
            private DataCenter DataCenter { get; set; }
            /// <summary>
            /// ポイントから座標
            /// </summary>
            /// <param name="pt">ポイント</param>
            /// <returns>座標</returns>
            public SurveyCoordinate Find(CadPointEntity pt)
            {
                return Find(this.DataCenter, pt);
            }

            /// <summary>
            /// CadPointEntityより座標データを取得
            /// </summary>
            /// <param name="dataCenter">データ</param>
            /// <param name="data">取得元</param>
            /// <returns>取得結果。見つからない場合はnull</returns>
            public static SurveyCoordinate Find(DataCenter dataCenter, CadPointEntity data)
            {
                // Returns null when the data center, its coordinate lists or the entity is
                // missing. The entity's layer name selects the list: SS and SS_GNSS both read
                // ListSS, CP and CP_GNSS both read ListCP, and any layer not listed gives null.
                if (dataCenter != null && dataCenter.CoordinateControlList != null && data != null)
                {
                    switch (RoadCadControl.GetLayerTypeFromString(data.Layer))// GNSS SSがINVALIDEになったままの不具合のため追加。
                    {
                        case RoadCadControl.LayerType.CoordinateCC:
                            return FindCoordinate(data, dataCenter.CoordinateControlList.ListCC);
                        case RoadCadControl.LayerType.CoordinateSS:
                        case RoadCadControl.LayerType.CoordinateSS_GNSS:
                            return FindCoordinate(data, dataCenter.CoordinateControlList.ListSS);
                        case RoadCadControl.LayerType.CoordinateUDF:
                            return FindCoordinate(data, dataCenter.CoordinateControlList.ListUDF);
                        case RoadCadControl.LayerType.CoordinateBM:
                            return FindCoordinate(data, dataCenter.CoordinateControlList.ListBM);
                        case RoadCadControl.LayerType.CoordinateCP:
                        case RoadCadControl.LayerType.CoordinateCP_GNSS:
                            return FindCoordinate(data, dataCenter.CoordinateControlList.ListCP);
                        case RoadCadControl.LayerType.CoordinateEM:
                            return FindCoordinate(data, dataCenter.CoordinateControlList.ListEM);
                        case RoadCadControl.LayerType.CoordinateMid:
                            return FindCoordinate(data, dataCenter.CoordinateControlList.ListMid);
                        case RoadCadControl.LayerType.CoordinateIP:
                            return FindCoordinate(data, dataCenter.CoordinateControlList.ListIP);
                        default:
                            break;
                    }
                }
                return null;
            }
            /// <summary>
            /// リストから座標を取得
            /// </summary>
            /// <typeparam name="T">型</typeparam>
            /// <param name="data">取得元</param>
            /// <param name="input">リスト</param>
            /// <returns>取得結果。見つからない場合はnull</returns>
            private static SurveyCoordinate FindCoordinate<T>(CadPointEntity data, List<T> input) where T : DbCoordBase
            {
                if (data != null && input != null)
                {
                    // FindIndex yields -1 when no entry's CoordID equals the entity's DataHandle.
                    // Util.Find receives that index, and a null result gives null. A match is
                    // converted through CoordinateControl.ConvertToSurveyCoordinate.
                    var index = input.FindIndex(coord => coord.CoordID == data.DataHandle);
                    var first = Util.Find(input, index);
                    if (first != null)
                    {
                        return CoordinateControl.ConvertToSurveyCoordinate(first);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// オプションメニュー項目
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary>
            /// Several names share a value: StationSetting equals StationSetup (0), ManualInput
            /// equals New (2), and both List and Sort equal Settings (1). A switch on this enum
            /// therefore treats each group as a single item.
            /// </summary>
            StationSetup = 0,
            Settings = 1,
            New = 2,
            Delete = 3,
            StationSetting = StationSetup,
            ManualInput = New,
            List = Settings,
            Sort = Settings,
        }
    }
}
