/*
 * Draws the resection points on a map and lets the user switch points on or off, redrawing lines,
 * check icons and error circles after each change. OnCadControlDrawBase builds a CadDraw on the
 * control. DrawData then rebuilds ListMapData with one MapData per ResectionArray entry, in the
 * same index order, and SetZoom fits the window around the points and the instrument. Taps arrive
 * through SetEntitySelected. Only an icon tap flips the point's Checked flag in both MapData and
 * ResectionArray, reruns the resection calculation and redraws. ListMapData, TSIconEntity and
 * ResectionPointData are copied to locals, passed by ref to static helpers, then assigned back.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

using System.Drawing;

namespace ObveDex.Mobile.App
{
    public class StationResectionPointSelectMapView : BaseStationResectionPointView
    {
        /// <summary>
        /// The layer that CreateLayer deletes and recreates each time DrawData runs.
        /// </summary>
        private const string m_LayerName = "ResectionDetail";
        /// <summary>
        /// Size in pixels of the check icons and the radius of the smallest error circle. The same
        /// value is passed as the extent margin so icons at the edge of the zoom window stay
        /// visible.
        /// </summary>
        private const int MinRadius = 30;
        /// <summary>
        /// Upper limit in pixels for an error-circle radius; larger computed radii are cut down to
        /// this value.
        /// </summary>
        private const int MaxRadius = 400;

        /// <summary>
        /// コンストラクター
        /// </summary>
        public StationResectionPointSelectMapView(StationResectionPointLogicData resectionPointData)
            : base(resectionPointData)
        {
            // Starts empty; DrawData fills it when the CAD control is drawn, so a tap before that
            // matches no entity.
            ListMapData = new List<MapData>();
        }

        #region タブタイトル
        //--------------------------------------------------------
        /// <summary>
        /// タブタイトル
        /// </summary>
        //--------------------------------------------------------
        public static string TabName
        {
            get
            {
                // A static title, so the tab can be labelled without creating the view.
                return Resources.CommonItem_Map;
            }
        }
        #endregion

        #region 器械位置アイコン
        //--------------------------------------------------------
        /// <summary>
        /// 器械位置アイコン
        /// </summary>
        //--------------------------------------------------------
        private CadIconEntity TSIconEntity { get; set; }
        #endregion

        #region マップ情報リスト
        //--------------------------------------------------------
        /// <summary>
        /// マップ情報リスト
        /// </summary>
        //--------------------------------------------------------
        private List<MapData> ListMapData { get; set; }
        #endregion

        #region エンティティ選択後イベント
        //--------------------------------------------------------
        /// <summary>
        /// エンティティ選択後イベント
        /// </summary>
        /// <param name="entList">抽出エンティティリスト</param>
        /// <param name="me">クリック座標</param>
        /// <returns>true:成功</returns>
        //--------------------------------------------------------
        public bool SetEntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {
            // A null list is the only case that returns false; an empty list still refreshes the
            // list view and returns true.
            if (entList == null)
            {
                return false;
            }

            // Only the first non-null entity of a handled type is processed, and the break skips
            // the rest, so list order decides which overlapping entity wins. Entities of other
            // types are passed over.
            foreach (CadEntity ent in entList)
            {
                if (ent == null)
                {
                    continue;
                }

                if (ent.Type == CadEntity.EntityType.Point)
                {
                    CadPointEntity pt = ent as CadPointEntity;
                    SelectPointEntity(pt);
                    break;
                }
                else if (ent.Type == CadEntity.EntityType.Line)
                {
                    CadLineEntity lt = ent as CadLineEntity;
                    SelectLineEntity(lt);
                    break;
                }
                else if (ent.Type == CadEntity.EntityType.Icon)
                {
                    CadIconEntity it = ent as CadIconEntity;
                    SelectIconEntity(it);
                    break;
                }
            }

            // リスト再表示
            ReinitializeListView();

            // True even when the tapped entity did not belong to this map; the Select methods'
            // results are not checked.
            return true;
        }
        #endregion

        #region エンティティ選択処理：ポイント
        //--------------------------------------------------------
        /// <summary>
        /// エンティティ選択処理：ポイント
        /// </summary>
        /// <param name="pt">ポイントエンティティ</param>
        /// <returns>true:選択成功</returns>
        //--------------------------------------------------------
        private bool SelectPointEntity(CadPointEntity pt)
        {
            bool success = false;

            // Matches by reference against the point entities created in DrawData. A match only
            // plays the select sound and changes no state; a point not on this map returns false
            // without a sound.
            foreach (MapData mapData in ListMapData)
            {
                if (pt != mapData.CadPointEntity)
                {
                    continue;
                }

                Sound_Pic();

                success = true;
                break;
            }

            return success;
        }
        #endregion

        #region エンティティ選択処理：ライン
        //--------------------------------------------------------
        /// <summary>
        /// エンティティ選択処理：ライン
        /// </summary>
        /// <param name="lt">ラインエンティティ</param>
        /// <returns>true:選択成功</returns>
        //--------------------------------------------------------
        private bool SelectLineEntity(CadLineEntity lt)
        {
            bool success = false;

            // Same reference match as for points, against the lines drawn from the instrument to
            // the checked points; a match also only plays the sound.
            foreach (MapData mapData in ListMapData)
            {
                if (lt != mapData.CadLineEntity)
                {
                    continue;
                }

                Sound_Pic();

                success = true;
                break;
            }

            return success;
        }
        #endregion

        #region エンティティ選択処理：アイコン
        //--------------------------------------------------------
        /// <summary>
        /// エンティティ選択処理：アイコン
        /// </summary>
        /// <param name="it">アイコンエンティティ</param>
        /// <returns>true:選択成功</returns>
        //--------------------------------------------------------
        private bool SelectIconEntity(CadIconEntity it)
        {
            bool success = false;

            // The properties are copied to locals because properties cannot be passed by ref; the
            // locals are written back once the redraw is done.
            var cadDraw  = CadDraw;
            var resectionPointData = ResectionPointData;
            var listMapData = ListMapData;
            var tsIconEntity = TSIconEntity;

            // Index i into ListMapData equals the ResectionArray index, because DrawData adds
            // MapData in ResectionArray order.
            for (int i = 0; i < ListMapData.Count; i++)
            {
                MapData mapData = Util.Find(ListMapData, i);

                // Check icons are matched by reference, so only an icon drawn by ReDrawSelectIcon
                // counts.
                if (it != mapData.CadIconEntity)
                {
                    continue;
                }

                Sound_Pic();

                // Order matters: the toggle must reach ResectionArray before CalcResection runs,
                // and the redraws come after so lines and circles follow the new check states and
                // results.
                success = true;

                // 選択状態変更
                ChangeListViewItem(mapData, ref resectionPointData);

                // 観測状態更新
                StationResectionTools.CalcResection(resectionPointData, false);

                // 選択状態変更後の処理
                ReDrawSelectIcon(cadDraw, ref mapData);
                // ReDrawLine deletes and redraws the instrument icon, so the tsIconEntity local
                // changes and must be written back below.
                ReDrawLine(cadDraw, resectionPointData, listMapData, ref tsIconEntity);
                // Circles come last because they depend on the check states and on the error
                // lengths from the resection just recalculated.
                ReDrawErrCircle(cadDraw, resectionPointData, ref listMapData);

                // 読み込んだデータのバックアップを戻す
                ResectionPointData = resectionPointData;
                ListMapData = listMapData;
                TSIconEntity = tsIconEntity;

                break;
            }

            return success;
        }
        #endregion

        #region リストビュー項目の選択状態変更
        //--------------------------------------------------------
        /// <summary>
        /// リストビュー項目の選択状態変更
        /// </summary>
        /// <param name="mapData">マップデータ</param>
        /// <param name="resectionPointData">見通し点交会法設定データ</param>
        //--------------------------------------------------------
        private static void ChangeListViewItem(MapData mapData, ref StationResectionPointLogicData resectionPointData)
        {
            // Null inputs leave both check states unchanged.
            if (mapData == null || resectionPointData == null)
            {
                return;
            }

            // リストの選択状態を表す「Check」をチェック状態を反転
            mapData.Checked = !mapData.Checked;

            // 交会法設定データに紐づくチェック状態を「Check」と合わせる
            ResectionArray resectionArray = Util.Find(resectionPointData.ResectionArray, mapData.Index);

            // When no entry matches the index, only the MapData flag changes.
            if (resectionArray != null)
            {
                resectionArray.Checked = mapData.Checked;
            }
        }
        #endregion

        #region サウンド再生関数
        //--------------------------------------------------------
        /// <summary>
        /// 選択成功サウンド
        /// </summary>
        //--------------------------------------------------------
        private static void Sound_Pic()
        {
            Sound.Play(Sound.CommonSound.Pic);
        }

        //--------------------------------------------------------
        /// <summary>
        /// 選択失敗サウンド
        /// </summary>
        //--------------------------------------------------------
        private static void Sound_Fail()
        {
            Sound.Play(Sound.CommonSound.Fail);
        }
        #endregion

        #region CADコントロールの描画
        //--------------------------------------------------------
        /// <summary>
        /// CADコントロールの描画
        /// </summary>
        /// <param name="cadcontrol">CADのコントロールクラス</param>
        //--------------------------------------------------------
        public override void OnCadControlDrawBase(CadControl cadcontrol)
        {
            try
            {
                // Only a RoadCadControl is drawn on; any other control type is ignored without a
                // message.
                RoadCadControl roadCadControl = cadcontrol as RoadCadControl;

                if (roadCadControl != null)
                {
                    // The control is stored for SetZoom, and a new CadDraw is created on each draw
                    // call.
                    RoadCadControl = roadCadControl;
                    CadDraw = new CadDraw(roadCadControl);

                    var listMapData = ListMapData;
                    var tsIconEntity = TSIconEntity;

                    DrawData(CadDraw, ResectionPointData, ref listMapData, ref tsIconEntity);
                    cadcontrol.SetExtentMargin(MinRadius);

                    ListMapData = listMapData;
                    TSIconEntity = tsIconEntity;

                    // Zoom runs after drawing, once the stored control and the written-back map
                    // data are in place.
                    SetZoom();
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion

        #region Zoomを設定する
        //--------------------------------------------------------
        /// <summary>
        /// Zoomを設定する
        /// </summary>
        //--------------------------------------------------------
        private void SetZoom()
        {
            // Nothing can be zoomed without resection data or before OnCadControlDrawBase has
            // stored a RoadCadControl.
            if (ResectionPointData == null)
            {
                return;
            }

            if (RoadCadControl == null)
            {
                return;
            }

            try
            {
                List<ResectionArray> list = ResectionPointData.ResectionArray;

                // An empty point list keeps the current zoom, even when the instrument position
                // exists.
                if (list.Count == 0)
                {
                    return;
                }

                #region 描画範囲を求める
                //--------------------------------------------------------
                // 描画範囲を求める
                //--------------------------------------------------------
                var area = new CadDrawFindArea();
                area.Clear();

                for (int i = 0; i < list.Count; i++)
                {
                    // Every resection point widens the area, whether it is checked or not.
                    area.AddList(list[i].Coord.Coordinate);
                }

                // The instrument position counts only when it has 2D coordinates, so the window
                // can also cover the TS icon.
                if (ResectionPointData.CoordInst != null && ResectionPointData.CoordInst.IsExist2D())
                {
                    area.AddList(ResectionPointData.CoordInst.Coordinate);
                }

                area.FindDrawArea();

                area.Clear();

                // Zoom happens only when both corners have 2D coordinates; otherwise the view is
                // left as it is.
                if (!area.CoordStart.IsExist2D())
                {
                    return;
                }

                if (!area.CoordEnd.IsExist2D())
                {
                    return;
                }

                // 描画エリアに拡大する
                RoadCadControl.ZoomWindow(area.CoordStart, area.CoordEnd);
                #endregion
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion

        #region 基本設定データからマップにデータを描画する
        //--------------------------------------------------------
        /// <summary>
        /// 基本設定データからマップにデータを描画する
        /// </summary>
        /// <param name="cadDraw">描画クラス</param>
        /// <param name="resectionPointData">見通し点交会法設定データ</param>
        /// <param name="listMapData">マップデータリスト</param>
        /// <param name="tsIconEntity">TSアイコンエンティティ</param>
        /// <returns>true:成功</returns>
        //--------------------------------------------------------
        private static bool DrawData(CadDraw cadDraw, StationResectionPointLogicData resectionPointData, ref List<MapData> listMapData, ref CadIconEntity tsIconEntity)
        {
            // Any null input returns false without drawing, and the ref outputs keep their values.
            if (cadDraw == null || resectionPointData == null || listMapData == null)
            {
                return false;
            }

            // Old map entries and the icon reference are dropped before CreateLayer deletes and
            // recreates the layer.
            listMapData.Clear();
            tsIconEntity = null;

            // レイヤを作成する
            CreateLayer(cadDraw);

            // TSアイコンの描画
            if (resectionPointData.CoordInst.IsExist2D())
            {
                // ReDrawLine replaces this icon at the end of this method.
                tsIconEntity = cadDraw.DrawIcon(Resource.Drawable.TS, resectionPointData.CoordInst);
            }

            for (int index = 0; index < resectionPointData.ResectionArray.Count; index++)
            {
                var resectionArray = resectionPointData.ResectionArray[index];
                var mapData = new MapData();

                // ポイント
                mapData.CadPointEntity = cadDraw.DrawPoint(resectionArray.Coord);

                // Index ties the MapData to its ResectionArray entry, and Checked starts from that
                // entry's saved state, so a reopened map shows earlier choices.
                mapData.Coord = resectionArray.Coord;
                mapData.Index = index;
                mapData.Checked = resectionArray.Checked;

                // 選択状態をマップに描画する
                ReDrawSelectIcon(cadDraw, ref mapData);

                // Entries are added in ResectionArray order, which keeps a MapData's list position
                // equal to its Index.
                listMapData.Add(mapData);
            }

            // 線とエラー範囲を再描画する
            ReDrawLine(cadDraw, resectionPointData, listMapData, ref tsIconEntity);
            // Circles are drawn after the lines, from the check states set in the loop above.
            ReDrawErrCircle(cadDraw, resectionPointData, ref listMapData);

            return true;
        }
        #endregion

        #region レイヤの作成
        //--------------------------------------------------------
        /// <summary>
        /// レイヤの作成
        /// </summary>
        /// <param name="cadDraw">描画クラス</param>
        /// <returns>true:成功</returns>
        //--------------------------------------------------------
        private static bool CreateLayer(CadDraw cadDraw)
        {
            if (cadDraw == null)
            {
                return false;
            }

            // Deleting before creating means a repeated draw call never meets an existing layer of
            // the same name.
            cadDraw.DeleteLayer(m_LayerName);
            cadDraw.CreateLayer(m_LayerName);

            return true;
        }
        #endregion

        #region ラインの再描画
        //--------------------------------------------------------
        /// <summary>
        /// ラインの再描画
        /// </summary>
        /// <param name="cadDraw">描画クラス</param>
        /// <param name="resectionPointData">見通し点交会法設定データ</param>
        /// <param name="listMapData">マップデータのリスト</param>
        /// <param name="tsIconEntity">TSアイコンエンティティ</param>
        /// <returns>true:成功</returns>
        //--------------------------------------------------------
        private static bool ReDrawLine(CadDraw cadDraw, StationResectionPointLogicData resectionPointData, List<MapData> listMapData, ref CadIconEntity tsIconEntity)
        {
            if (cadDraw == null || listMapData == null || resectionPointData == null)
            {
                return false;
            }

            // Every existing line is deleted. A new line is drawn from the instrument to each
            // checked point only when the instrument has 2D coordinates, so unchecked points end
            // up with no line.
            foreach (var mapData in listMapData)
            {
                // ラインの削除
                if (mapData.CadLineEntity != null)
                {
                    cadDraw.DeleteLine(mapData.CadLineEntity);
                    mapData.CadLineEntity = null;
                }

                // ラインの再描画(引き直し)
                if (resectionPointData.CoordInst.IsExist2D() && mapData.Checked)
                {
                    mapData.CadLineEntity = cadDraw.DrawLine(resectionPointData.CoordInst, mapData.Coord);
                }
            }

            // TSアイコンを再描画（ラインより後に描く）
            cadDraw.DeleteIcon(tsIconEntity);
            tsIconEntity = null;

            // TSアイコンの描画
            if (resectionPointData.CoordInst.IsExist2D())
            {
                tsIconEntity = cadDraw.DrawIcon(Resource.Drawable.TS, resectionPointData.CoordInst);
            }

            return true;
        }
        #endregion

        #region 選択状態をマップに描画する
        //--------------------------------------------------------
        /// <summary>
        /// 選択状態をマップに描画する
        /// </summary>
        /// <param name="cadDraw">描画クラス</param>
        /// <param name="mapData">マップデータ</param>
        /// <returns>true:成功</returns>
        //--------------------------------------------------------
        private static bool ReDrawSelectIcon(CadDraw cadDraw, ref MapData mapData)
        {
            if (cadDraw == null || mapData == null)
            {
                return false;
            }

            // 交会計算アイコン
            if (mapData.CadIconEntity != null)
            {
                // The old icon is deleted first, so each point carries at most one check icon.
                cadDraw.DeleteIcon(mapData.CadIconEntity);
                mapData.CadIconEntity = null;
            }

            // Icons are drawn at MinRadius by MinRadius pixels, for example 30 by 30.
            Size size = new Size(MinRadius, MinRadius);
            if (mapData.Checked)
            {
                mapData.CadIconEntity = cadDraw.DrawIcon(Resource.Drawable.CheckOn, mapData.Coord, size);
            }
            else
            {
                mapData.CadIconEntity = cadDraw.DrawIcon(Resource.Drawable.CheckOff, mapData.Coord, size);
            }

            return true;
        }
        #endregion

        #region エラー範囲を再描画
        //--------------------------------------------------------
        /// <summary>
        /// エラー範囲を再描画
        /// </summary>
        /// <param name="cadDraw">描画クラス</param>
        /// <param name="resectionPointData">見通し点交会法設定データ</param>
        /// <param name="listMapData">マップデータのリスト</param>
        /// <returns>true:成功</returns>
        //--------------------------------------------------------
        private static bool ReDrawErrCircle(CadDraw cadDraw, StationResectionPointLogicData resectionPointData, ref List<MapData> listMapData)
        {
            if (cadDraw == null || resectionPointData == null || listMapData == null)
            {
                return false;
            }

            // Checked points are counted in the same pass that removes every old circle, so
            // circles disappear even when too few points remain to draw new ones.
            int checkedCount = 0;

            foreach (var mapData in listMapData)
            {
                // エラー範囲の削除
                if (mapData.CadCircleEntity != null)
                {
                    cadDraw.DeleteCircle(mapData.CadCircleEntity);
                    mapData.CadCircleEntity = null;
                }

                // エラー値算出点数カウント
                if (mapData.Checked)
                {
                    checkedCount++;
                }
            }

            // Circles need at least three resection points and at least three checked; for
            // example, four points with two checked leave the map without circles.
            if (resectionPointData.ResectionArray.Count <= 2 ||
                checkedCount <= 2)
            {
                return true;
            }

            // 最大誤差に対し半径最大400pix,最小30pixに収まるよう描画
            var prm = new StationSetupPrmIO();
            // The settings are read on every redraw, and their DiffXY value decides which error
            // lengths are left out.
            prm.Read();

            var listErrLength = new List<ErrLengthData>();

            foreach (var resectionArray in resectionPointData.ResectionArray)
            {
                // Unchecked points get no circle and play no part in the scale.
                if (!resectionArray.Checked)
                {
                    continue;
                }

                var errorLengthData = new ErrLengthData();

                // Each checked point's error length comes from CalcErrorLength with the
                // resection's station.
                errorLengthData.ErrorLength = CalcErrorLength(resectionPointData.Station, resectionArray);
                errorLengthData.ResectionArray = resectionArray;

                // Only lengths that CheckDiffData does not flag against DiffXY are kept for
                // drawing.
                if (!ListTool.CheckDiffData(errorLengthData.ErrorLength, prm.DiffXY))
                {
                    listErrLength.Add(errorLengthData);
                }
            }

            // The sort is ascending, so the first entry holds the smallest error and sets the
            // pixel scale for the rest.
            SortErrorLength(listErrLength);

            Distance minErrLength = Distance.DataEmpty;

            for (int i = 0; i < listErrLength.Count; i++)
            {
                var data = listErrLength[i];

                Distance dispRadius = Distance.DataEmpty;

                // 誤差円を30～400pixのサイズで描画する
                if (i == 0)
                {
                    // 半径最小値
                    dispRadius = (Distance)MinRadius;

                    // 半径30pixに対応する実スケールを取得する
                    minErrLength = data.ErrorLength;
                }
                else
                {
                    // Radii grow linearly from the smallest error. For example, errors of 0.002,
                    // 0.010 and 0.050 give 30, 150 and 750 pixels, and the last is cut to 400
                    // below.
                    dispRadius = (Distance)MinRadius * data.ErrorLength / minErrLength;
                }

                // 最大半径値を設定
                if ((double)dispRadius >= MaxRadius)
                {
                    // The cap keeps large errors from covering the map; any error at least about
                    // 13.3 times the smallest draws at 400 pixels.
                    dispRadius = (Distance)MaxRadius;
                }

                // エラー範囲を描画する
                var circle = cadDraw.DrawCircle(data.ResectionArray.Coord, dispRadius);
                // A circle that comes back null is skipped and not linked to any MapData.
                if (circle != null)
                {
                    circle.SameDrawSize = true;         // 描画時のズームによらず半径の大きさを一定にする
                    // The radius is truncated to whole pixels, so 37.5 becomes 37.
                    circle.FixedRadius = (int)(double)dispRadius;

                    // The owning MapData is found through the point's position in ResectionArray,
                    // which matches the Index set in DrawData.
                    int index = resectionPointData.ResectionArray.FindIndex(input => input == data.ResectionArray);
                    var mapData = Util.Find(listMapData, index);

                    if (mapData != null)
                    {
                        // The circle is stored so the next call can delete it before drawing
                        // again.
                        mapData.CadCircleEntity = circle;
                    }
                }

            }

            return true;
        }
        #endregion

        #region エラー長でソートする
        //--------------------------------------------------------
        /// <summary>
        /// エラー長でソートする
        /// </summary>
        /// <param name="input">エラー長リスト</param>
        //--------------------------------------------------------
        private static void SortErrorLength(List<ErrLengthData> input)
        {
            // Compares the lengths as doubles for ordering: the larger value sorts after the
            // smaller one, and equal values compare as 0.
            input.Sort((x, y) =>
            {
                return ((double)x.ErrorLength > (double)y.ErrorLength) ? 1 : ((x.ErrorLength == y.ErrorLength) ? 0 : -1);
            });
        }
        #endregion

        /// <summary>
        /// Map state for one point: the check flag and position of one ResectionArray entry, plus
        /// the CAD entities drawn for it, so redraws can delete them before drawing anew.
        /// </summary>
        private class MapData
        {
            public MapData()
            {
                // -1 marks a MapData not yet tied to an entry; DrawData sets the real index on
                // each one it creates.
                Index = -1;
                Coord = new SurveyCoordinate();
            }

            /// <summary>
            /// ResectionPointData.ResectionArrayのIndex
            /// </summary>
            public int Index { get; set; }
            public bool Checked { get; set; }
            public SurveyCoordinate Coord { get; set; }

            // CAD描画リソース
            public CadIconEntity CadIconEntity { get; set; }
            public CadPointEntity CadPointEntity { get; set; }
            public CadLineEntity CadLineEntity { get; set; }
            public CadCircleEntity CadCircleEntity { get; set; }

        }

        /// <summary>
        /// Pairs a checked resection entry with its error length, so the list can be sorted and
        /// still reach the entry's coordinate.
        /// </summary>
        private class ErrLengthData
        {
            public ResectionArray ResectionArray { get; set; }
            public Distance ErrorLength { get; set; }
        }
    }
}
