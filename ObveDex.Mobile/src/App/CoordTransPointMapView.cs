/*
 * Draws the known points of the coordinate transformation on a CAD layer and lets the user switch
 * points on and off by tapping their icons. For each point in TransCoordData.CoordList it draws a
 * point and a check icon that reflects the point's Checked flag. Once at least three points are
 * checked, it also draws circles whose radius grows with each point's error. ListMapData ties each
 * drawing back to its position in CoordList. Every full draw and every selection runs the base
 * calculation again and rebuilds the circles, and a selection also refreshes the list view.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System.Drawing;

namespace ObveDex.Mobile.App
{
    public class CoordTransPointMapView : BaseCoordTransPointView
    {
        /// <summary>
        /// レイヤ名
        /// </summary>
        private const string m_LayerName = "TransCoord";

        /// <summary>
        /// マップに表示する図形の大きさ　 小
        /// </summary>
        private const int MinRadius = 30;
        /// <summary>
        /// マップに表示する図形の大きさ　 大
        /// </summary>
        private const int MaxRadius = 400;

        public CoordTransPointMapView(DataCenter data)
            : base(data)
        {
            // Starts empty; DrawData fills it when the CAD control draws.
            ListMapData = new List<MapData>();
        }

        #region 内部定義
        /// <summary>
        /// Index is the point's position in TransCoordData.CoordList, and stays -1 until DrawData
        /// sets it. The entities are the drawings made for that point.
        /// </summary>
        private class MapData
        {
            public MapData()
            {
                Index = -1;
                Coord = new SurveyCoordinate();
            }
            public int Index { get; set; }
            public bool Checked { get; set; }
            public SurveyCoordinate Coord { get; set; }
            public CadIconEntity CadIconEntity { get; set; }
            public CadPointEntity CadPointEntity { get; set; }
            public CadCircleEntity CadCircleEntity { get; set; }
        }
        /// <summary>
        /// Rebuilt by DrawData, so that entry i corresponds to CoordList[i].
        /// </summary>
        private List<MapData> ListMapData { get; set; }                             //  図形と座標値の対応表

        /// <summary>
        /// Pairs a known point with its error length so the two can be sorted together.
        /// </summary>
        private class ErrLengthData
        {
            public TransCoord.KnownCoord KnownCoord { get; set; }
            public Distance ErrorLength { get; set; }
        }
        #endregion

        #region 図形 選択
        /// <summary>
        /// 図形 選択
        /// </summary>
        /// <param name="entList">選択された図形リスト</param>
        /// <param name="me">MouseEventArgs情報</param>
        /// <returns>true:有効な図形選択を行った　false;無効の図形選択を行った</returns>
        public bool SetEntitySelected(List<CadEntity> entList, Cad.MouseEventArgs me)
        {
            if (entList != null)
            {
                // Only the first Point or Icon entity in the list is handled; the loop then stops,
                // so one tap affects at most one point.
                foreach (CadEntity ent in entList)
                {
                    if (ent != null)
                    {
                        if (ent.Type == CadEntity.EntityType.Point)
                        {
                            CadPointEntity pt = ent as CadPointEntity;
                            // Tapping a point only plays the sound and changes no state.
                            SelectPointEntity(pt);
                            break;
                        }
                        else if (ent.Type == CadEntity.EntityType.Icon)
                        {
                            CadIconEntity it = ent as CadIconEntity;
                            // Tapping an icon toggles that point's Checked flag.
                            SelectIconEntity(it);
                            break;
                        }
                    }
                }

                // The calculation, circle redraw and list refresh run whenever entList is
                // non-null, even if no entity matched, and the method then returns true.
                DoCalc();

                CadDraw cadDraw = CadDraw;
                List<MapData> listMapData = ListMapData;
                ReDrawErrCircle(cadDraw, ref listMapData);												//	誤差サークル図形の表示を更新
                ListMapData = listMapData;
                ReinitializeListView();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 点 選択
        /// </summary>
        /// <param name="pt">選択された点図形</param>
        /// <returns>true:成功　false:失敗</returns>
        private bool SelectPointEntity(CadPointEntity pt)
        {
            bool rtn = false;

            foreach (MapData md in ListMapData)
            {
                if (pt == md.CadPointEntity)
                {
                    Sound_Pic();
                    rtn = true;
                    break;
                }
            }

            return rtn;
        }

        /// <summary>
        /// アイコン 選択
        /// </summary>
        /// <param name="it">選択されたアイコン図形</param>
        /// <returns>成功:true  失敗:false</returns>
        private bool SelectIconEntity(CadIconEntity it)
        {
            bool rtn = false;

            //  最新の情報に更新する
            CadDraw cadDraw = CadDraw;
            List<MapData> listMapData = ListMapData;

            for (int i = 0; i < ListMapData.Count; i++)
            {
                // MapData is a class, so ReDrawSelectIcon replaces the icon on the same object the
                // list holds; the ref only lets it rebind this local.
                MapData md = Util.Find(ListMapData, i);

                if (it == md.CadIconEntity)
                {
                    Sound_Pic();
                    rtn = true;

                    // The toggle has to come before the redraw, because ReDrawSelectIcon picks the
                    // icon from Checked.
                    ChangeListViewItem(md);												//	リストビューのアイテムの ON/OFF　を切り替える

                    ReDrawSelectIcon(cadDraw, ref md);									//	選択状態を更新する
                    ListMapData = listMapData;
                    break;
                }
            }

            return rtn;
        }

        /// <summary>
        /// ListViewItem 変更
        /// </summary>
        /// <param name="mapData">更新するマップデータ</param>
        private void ChangeListViewItem(MapData mapData)
        {
            if (mapData != null)
            {
                mapData.Checked = !mapData.Checked;

                // The new flag is copied to the KnownCoord at the same position, so the
                // calculation and the list view see it.
                TransCoord.KnownCoord knownCoord = Util.Find(TransCoordData.CoordList, mapData.Index);
                if (knownCoord != null)
                {
                    knownCoord.Checked = mapData.Checked;
                }
            }
        }

        /// <summary>
        /// サウンドを鳴らす　成功時
        /// </summary>
        private static void Sound_Pic()
        {
            Sound.Play(Sound.CommonSound.Pic);
        }

        /// <summary>
        /// サウンドを鳴らす　失敗時
        /// </summary>
        private static void Sound_Fail()
        {
            Sound.Play(Sound.CommonSound.Fail);
        }
        #endregion

        #region 図形 描画
        public override void OnCadControlDrawBase(CadControl cadcontrol)
        {
            try
            {
                // The base drawing runs first; this view's layer is then rebuilt on top of it.
                base.OnCadControlDrawBase(cadcontrol);

                RoadCadControl roadCadControl = cadcontrol as RoadCadControl;
                if (roadCadControl != null)
                {
                    RoadCadControl = roadCadControl;
                    // A new CadDraw is created for the current control on every draw pass, and the
                    // mapping is rebuilt from scratch.
                    CadDraw = new CadDraw(roadCadControl);

                    List<MapData> listMapData = ListMapData;
                    DrawData(CadDraw, ref listMapData);
                    // The extent margin uses the same 30 as the icon size.
                    cadcontrol.SetExtentMargin(MinRadius);
                    ListMapData = listMapData;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }

        }

        public override void OnDeleteLayer(CadControl roadCadControl)
        {
            base.OnDeleteLayer(roadCadControl);
            // With a null control only the base deletion runs.
            if (roadCadControl != null)
            {
                roadCadControl.DeleteLayer(m_LayerName);
            }
        }
        #endregion

        #region 図形
        /// <summary>
        /// 図形を描く
        /// </summary>
        /// <param name="cadDraw">CadDraw</param>
        /// <param name="listMapData">対応表を毎回再計算するのはコストが多いので、呼出し元で用意した対応表を渡す</param>
        /// <returns>成功:true　失敗:false</returns>
        private bool DrawData(CadDraw cadDraw, ref List<MapData> listMapData)
        {
            if (cadDraw != null && listMapData != null)
            {
                // Old entries are dropped; CreateLayer deletes the old layer before the new
                // drawings are made.
                listMapData.Clear();
                CreateLayer(cadDraw);

                for (int i = 0; i < TransCoordData.CoordList.Count; i++)
                {
                    TransCoord.KnownCoord knownCoord = this.TransCoordData.CoordList[i];

                    MapData mapData = new MapData();

                    mapData.CadPointEntity = cadDraw.DrawPoint(knownCoord.Kwn);
                    mapData.Coord = knownCoord.Kwn;
                    // Index is set to the loop position, which ChangeListViewItem and
                    // ReDrawErrCircle rely on to find the matching KnownCoord.
                    mapData.Index = i;
                    mapData.Checked = knownCoord.Checked;

                    // The icon is drawn after the point, at the same coordinate, in the state
                    // given by Checked.
                    ReDrawSelectIcon(cadDraw, ref mapData);

                    listMapData.Add(mapData);
                }

                // The calculation runs after all points are drawn, so the circles use freshly
                // computed differences.
                DoCalc();

                ReDrawErrCircle(cadDraw, ref listMapData);												//	誤差サークル図形の表示を更新

                return true;
            }
            return false;
        }
        /// <summary>
        /// レイヤの作成
        /// </summary>
        /// <param name="cadDraw">CadDraw</param>
        /// <returns>成功:true　失敗:false</returns>
        private static bool CreateLayer(CadDraw cadDraw)
        {
            if (cadDraw != null)
            {
                cadDraw.DeleteLayer(m_LayerName);				//	古いのは削除しておく
                cadDraw.CreateLayer(m_LayerName);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 選択図形 再描画
        /// </summary>
        /// <param name="cadDraw">CadDraw</param>
        /// <param name="mapData">再描画を行いたいマップデータ</param>
        /// <returns></returns>
        private static bool ReDrawSelectIcon(CadDraw cadDraw, ref MapData mapData)
        {
            if (cadDraw != null && mapData != null)
            {
                if (mapData.CadIconEntity != null)
                {		//	古い図形があったら削除
                    // The old icon is deleted first, so each point has at most one icon on the
                    // layer.
                    cadDraw.DeleteIcon(mapData.CadIconEntity);
                    mapData.CadIconEntity = null;
                }

                Size iconSize = new Size(MinRadius, MinRadius);
                if (mapData.Checked)
                {												//	選択状態に応じて図形を作る
                    mapData.CadIconEntity = cadDraw.DrawIcon(Resource.Drawable.CheckOn, mapData.Coord, iconSize);
                }
                else
                {
                    mapData.CadIconEntity = cadDraw.DrawIcon(Resource.Drawable.CheckOff, mapData.Coord, iconSize);
                }

                return true;
            }
            return false;
        }
        /// <summary>
        /// 誤差サークル 再描画
        /// </summary>
        /// <param name="cadDraw">CadDraw</param>
        /// <param name="listMapData">再描画を行いたいマップデータリスト</param>
        /// <returns>成功:true　失敗:false</returns>
        private bool ReDrawErrCircle(CadDraw cadDraw, ref List<MapData> listMapData)
        {
            if (cadDraw != null && listMapData != null)
            {
                //  古い図形を削除する、チェックのついた座標を数える
                int checkedCount = 0;

                // Every old circle is deleted first, so with fewer than three checked points the
                // map ends up with no circles.
                foreach (MapData mapData in listMapData)
                {
                    if (mapData.CadCircleEntity != null)
                    {
                        cadDraw.DeleteCircle(mapData.CadCircleEntity);
                        mapData.CadCircleEntity = null;
                    }
                    if (mapData.Checked)
                    {
                        checkedCount++;
                    }
                }

                if (checkedCount >= 3)
                {
                    TransCoordPrmIO transCoordPrmIO = new TransCoordPrmIO();
                    transCoordPrmIO.Read();

                    List<ErrLengthData> errorLengthList = new List<ErrLengthData>();
                    foreach (TransCoord.KnownCoord coord in TransCoordData.CoordList)
                    {
                        // A circle is considered only for points that pass CheckValue with the
                        // parameters read above and that have 2D coordinates.
                        if (CheckValue(coord, TransCoordData.Is3DCalc, transCoordPrmIO))
                        {
                            if (coord.Kwn.IsExist2D())
                            {
                                ErrLengthData errLengthData = new ErrLengthData();
                                errLengthData.ErrorLength = CalcErrorLength(coord, TransCoordData.Is3DCalc);
                                errLengthData.KnownCoord = coord;
                                errorLengthList.Add(errLengthData);
                            }
                        }
                    }

                    // Sorting ascending makes the first entry the smallest error, which then
                    // serves as the scale base.
                    SortErrorLength(errorLengthList);

                    Distance base_length = Distance.DataEmpty;
                    for (int i = 0; i < errorLengthList.Count; i++)
                    {
                        ErrLengthData errorLengthData = errorLengthList[i];

                        Distance draw_length = Distance.DataEmpty;
                        // The smallest error always gets MinRadius, 30, and its length becomes the
                        // base for the rest.
                        if (i == 0)
                        {
                            draw_length = (Distance)MinRadius;
                            base_length = errorLengthData.ErrorLength;
                        }
                        else if ((double)base_length <= 0)
                        {
                            // When the base is zero or less, no ratio can be formed: a
                            // non-positive error gets 30, and any positive error gets 400.
                            draw_length = ((double)errorLengthData.ErrorLength <= 0) ? (Distance)MinRadius : (Distance)MaxRadius;
                        }
                        else
                        {
                            // Radius scales with the ratio to the base. For example, with base
                            // 0.01 an error of 0.05 gives 30 × 5 = 150, and an error of 0.2 gives
                            // 600, which the cap below cuts to 400.
                            draw_length = (Distance)MinRadius * errorLengthData.ErrorLength / base_length;
                        }

                        if ((double)draw_length >= MaxRadius)
                        {
                            draw_length = (Distance)MaxRadius;
                        }

                        CadCircleEntity circleEntity = cadDraw.DrawCircle(errorLengthData.KnownCoord.Kwn, draw_length);
                        if (circleEntity != null)
                        {
                            // SameDrawSize is set, and FixedRadius gets the integer part of the
                            // radius, for example 150.
                            circleEntity.SameDrawSize = true;
                            circleEntity.FixedRadius = (int)(double)draw_length;

                            //	誤差サークルを描いた図形と対応表にセットする
                            int index = TransCoordData.CoordList.FindIndex(delegate (TransCoord.KnownCoord input)
                            {
                                return input == errorLengthData.KnownCoord;
                            });
                            MapData mapData = Util.Find(listMapData, index);
                            if (mapData != null)
                            {
                                mapData.CadCircleEntity = circleEntity;
                            }
                        }
                    }
                }

                return true;
            }
            return false;
        }

        private Distance CalcErrorLength(TransCoord.KnownCoord coord, bool is3D)
        {
            if (coord == null)
            {
                return Distance.DataEmpty;
            }
            if (is3D)
            {
                // A NaN in either difference yields DataEmpty instead of a length.
                if (double.IsNaN(coord.SDDiff) || double.IsNaN(coord.HDiff))
                {
                    return Distance.DataEmpty;
                }
                
                // The 3D length combines plane and height differences: for example, 0.03 and 0.04
                // give 0.05, which is then rounded by RoundCalc.
                Distance dist = (Distance)Math.Sqrt(
                    Math.Pow(coord.SDDiff, 2) + Math.Pow(coord.HDiff, 2));
                return RoundCalc.Round(dist);
            }
            else
            {
                if (double.IsNaN(coord.SDDiff))
                {
                    return Distance.DataEmpty;
                }
                // The 2D length is the unrounded absolute plane difference; for example, -0.02
                // gives 0.02.
                return (Distance)Math.Abs(coord.SDDiff);
            }
        }

        private void SortErrorLength(List<ErrLengthData> input)
        {
            input.Sort(delegate (ErrLengthData x, ErrLengthData y)
            {
                // Orders by ascending length. Equality is tested with the Distance == operator,
                // and every other case returns -1.
                if ((double)x.ErrorLength > (double)y.ErrorLength)	//	小さい順
                {
                    return 1;
                }
                else
                {
                    if (x.ErrorLength == y.ErrorLength)
                    {
                        return 0;
                    }
                    return -1;
                }
            });
        }
        #endregion

        #region リストの点名を回転・拡大
        public override List<SelectItemData> PopupMenuMap
        {
            get
            {
                // The map popup menu comes from the base helper for rotating and scaling point
                // names.
                return GetPopupMenuMap_RotateScalePointName();
            }
        }
        #endregion
    };
}
