/*
 * Draws each coordinate in CoordList on the CAD layer named by m_LayerName and lets the user mark
 * it for deletion by tapping its check icon. OnCadControlDrawBase creates the CadDraw and calls
 * DrawData, which rebuilds ListMapData so that each entry pairs a drawn point and check icon with
 * its CoordList index. SetEntitySelected handles a tap: an icon hit flips the entry's Checked
 * flag, copies it to the matching CoordList item's IsChecked, redraws the icon and rebuilds the
 * list view. OnDeleteLayer removes the layer once a draw has created CadDraw.
 */
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System.Collections.Generic;
using Android.Graphics.Drawables;
using System.Drawing;

namespace ObveDex.Mobile.App
{
    public class CoordDeleteMapView : BaseDeleteCoordView
    {
        /// <summary>
        /// One name shared by CreateLayer and OnDeleteLayer, so deleting removes exactly the layer
        /// this view drew on.
        /// </summary>
        private const string m_LayerName = "DeleteCoord";
        
        public CoordDeleteMapView(DataCenter data)
            : base(data)
        {
            this.ListMapData = new List<MapData>();
        }

        /// <summary>
        /// Filled only by DrawData and empty until the CAD control has been drawn, so taps before
        /// then match nothing.
        /// </summary>
        private List<MapData> ListMapData { get; set; }
        
        /// <summary>
        /// Only the first point or icon entity in the hit list is handled, because each branch
        /// breaks out of the loop. The list view is rebuilt whenever entList is non-null, even if
        /// nothing matched. A null list returns false.
        /// </summary>
        public bool SetEntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {
            if (entList != null)
            {
                foreach (var entity in entList)
                {
                    if (entity != null)
                    {
                        if (entity.Type == CadEntity.EntityType.Point)
                        {
                            CadPointEntity ent = entity as CadPointEntity;
                            SelectPointEntity(ent);
                            break;
                        }
                        else if (entity.Type == CadEntity.EntityType.Icon)
                        {
                            CadIconEntity ent = entity as CadIconEntity;
                            SelectIconEntity(ent);
                            break;
                        }
                    }
                }
                ReinitializeListView();
                return true;
            }
            return false;
        }

        private bool SelectPointEntity(CadPointEntity pt)
        {
            // A point hit only plays the pick sound and does not toggle the check. Toggling
            // happens only through SelectIconEntity.
            var flagSelect = false;
            foreach (var item in this.ListMapData)
            {
                if (pt == item.CadPointEntity)
                {
                    Sound_Pic();
                    flagSelect = true;
                    break;
                }
            }
            return flagSelect;
        }

        private bool SelectIconEntity(CadIconEntity it)
        {
            var flagSelect = false;
            var cadDraw = this.CadDraw;
            var list = this.ListMapData;
            for (var i = 0; i < this.ListMapData.Count; i++)
            {
                var item = Util.Find(this.ListMapData, i);
                // Matching is by reference, so the tapped entity must be the exact CadIconEntity
                // stored by the last ReDrawSelectIcon.
                if (it == item.CadIconEntity)
                {
                    Sound_Pic();
                    flagSelect = true;
                    ChangeListViewItem(item);
                    // MapData is a class, so the new icon entity written through ref item lands in
                    // the object held by ListMapData. The next tap on the new icon therefore still
                    // matches.
                    ReDrawSelectIcon(cadDraw, ref item);//再描画.
                    this.ListMapData = list;
                    break;
                }
            }
            return flagSelect;
        }

        /// <summary>
        /// The flip and the copy into CoordList stay together so that the list view, which reads
        /// IsChecked, and the map icon, which reads Checked, agree. Index was set by DrawData to
        /// the CoordList position. If Util.Find returns null for it, only the map side changes.
        /// </summary>
        private void ChangeListViewItem(MapData mapData)
        {
            // チェックする値をセット.
            if (mapData != null)
            {
                // チェックをオン/オフします.
                mapData.Checked = !mapData.Checked;
                // データ削除情報の内容も変更.
                DbCheckCoordinate updateItem = Util.Find<DbCheckCoordinate>(this.CoordList, mapData.Index);
                if (updateItem != null)
                {
                    updateItem.IsChecked = mapData.Checked;
                }
            }
        }

        private static void Sound_Pic()
        {
            Sound.Play(Sound.CommonSound.Pic);
        }

        private static void Sound_Fail()
        {
            Sound.Play(Sound.CommonSound.Fail);
        }

        public override void OnCadControlDrawBase(CadControl cadcontrol)
        {
            try
            {
                base.OnCadControlDrawBase(cadcontrol);
                RoadCadControl control = cadcontrol as RoadCadControl;
                if (control != null)
                {
                    // Turns off the control's own coordinate layer while this view draws its own
                    // points on its layer.
                    control.VisibleCoorinateLayer = false;
                    this.RoadCadControl = control;
                    // A fresh CadDraw is made on each draw call. OnDeleteLayer and
                    // SelectIconEntity use the one stored here.
                    this.CadDraw = new CadDraw(control);

                    var list = this.ListMapData;
                    DrawData(this.CadDraw, ref list);
                    // 最大数と最小数を抑止.
                    cadcontrol.SetExtentMargin(30);

                    this.ListMapData = list;
                }
            }
            catch (System.Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        public override void OnDeleteLayer(CadControl cadControl)
        {
            // レイヤ削除.
            if (this.CadDraw != null)
            {
                this.CadDraw.DeleteLayer(m_LayerName);
            }
        }

        /// <summary>
        /// Returns false and leaves the list untouched if either argument is null.
        /// </summary>
        private bool DrawData(CadDraw cadDraw, ref List<MapData> listMapData)
        {
            if (cadDraw == null || listMapData == null)
            {
                return false;
            }

            // リストデータ初期化.
            listMapData.Clear();
            // レイヤ作成.
            CreateLayer(cadDraw);

            // Index takes the CoordList position even when earlier entries are skipped. For
            // CoordList [a, null, c], the two MapData entries get Index 0 and 2, which keeps
            // ChangeListViewItem pointed at the right item.
            for (var i = 0; i < this.CoordList.Count; i++)
            {
                // 座標をセット.
                var item = this.CoordList[i];
                if (item == null)
                {
                    continue;
                }
                MapData mapData = new MapData();
                var coord = new SurveyCoordinate(item.tblCoordinateField.N, item.tblCoordinateField.E, item.tblCoordinateField.Z,
                                                item.PointType, item.PointCtrl.PointName, item.PointCtrl.FCode);
                var drawable = ImageIconTool.GetIconByPiontType(item.PointType);

                // 点を書く.
                mapData.CadPointEntity = cadDraw.DrawPoint(coord, drawable);

                mapData.Coord = coord;
                mapData.Index = i;
                // The initial check state comes from IsChecked, so toggles made before a redraw
                // survive it, and ReDrawSelectIcon then draws the matching icon.
                mapData.Checked = item.IsChecked;

                // 選択時のマークを書く.
                ReDrawSelectIcon(cadDraw, ref mapData);
                listMapData.Add(mapData);
            }

            return true;
        }

        private static bool CreateLayer(CadDraw cadDraw)
        {
            if (cadDraw == null)
            {
                return false;
            }

            // Deleting first means repeated draws start from an empty layer instead of stacking
            // entities.
            cadDraw.DeleteLayer(m_LayerName);
            cadDraw.CreateLayer(m_LayerName);
            return true;
        }

        private static bool ReDrawSelectIcon(CadDraw cadDraw, ref MapData mapData)
        {
            if (cadDraw == null || mapData == null)
            {
                return false;
            }

            // The old icon is removed before a new one is drawn, so each point carries at most one
            // check icon.
            if (mapData.CadIconEntity != null)
            {
                cadDraw.DeleteIcon(mapData.CadIconEntity);
                mapData.CadIconEntity = null;
            }

            Size size = new Size(30, 30);
            if (mapData.Checked == true)
            {
                mapData.CadIconEntity = cadDraw.DrawIcon(Resource.Drawable.CheckOn, mapData.Coord, size);
            }
            else
            {
                mapData.CadIconEntity = cadDraw.DrawIcon(Resource.Drawable.CheckOff, mapData.Coord, size);
            }
            return true;
        }

        public override List<SelectItemData> PopupMenuMap
        {
            get
            {
                return GetPopupMenuMap_RotateScalePointName();
            }
        }



        /// <summary>
        /// Links one CoordList entry to the entities drawn for it. Index starts at -1 and Coord at
        /// an empty coordinate until DrawData fills them.
        /// </summary>
        private class MapData
        {
            public MapData()
            {
                this.Index = -1;
                this.Coord = new SurveyCoordinate();
            }

            /// <summary>
            /// リストのインデックス.
            /// </summary>
            public int Index { get; set; }

            /// <summary>
            /// チェックされているかどうか.
            /// </summary>
            public bool Checked { get; set; }

            /// <summary>
            /// 座標系データ.
            /// </summary>
            public SurveyCoordinate Coord { get; set; }

            /// <summary>
            /// イベント処理用.
            /// </summary>
            public CadIconEntity CadIconEntity { get; set; }

            /// <summary>
            /// なぜそれがいるのか分からないが、これを入れていることによりMappingDrawerのDrawで
            /// Map設定したときの、四角を出して拡大縮小しなくても図面が反映される.
            /// </summary>
            public CadPointEntity CadPointEntity { get; set; }

        }
    }
}
