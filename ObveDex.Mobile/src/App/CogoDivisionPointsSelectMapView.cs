/*
 * Draws the stakeout infos of a division logic on the CAD map and lets the user toggle each one by
 * tapping its point or its check icon. DrawData puts each entry on the SavePointList layer and
 * records a MapData holding its list index, check state, coordinate and its point and icon
 * entities. SetEntitySelected matches a tapped entity against those records, ChangeListViewItem
 * flips the flag in both the record and the StakeoutInfo at that index, and ReDrawSelectIcon swaps
 * the icon. DoWork and IsOKEnabled read the flags back from the logic's StakeoutInfos, and a tap
 * can match only after the map has been drawn.
 */
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// CogoDivisionPointsSelectMapView
    /// </summary>
    public class CogoDivisionPointsSelectMapView : BaseCoordSelectMapView
    {
        #region private static constant

        // レイヤー名
        const string m_LayerName = "SavePointList";
        #endregion
        /// <summary>
        /// BaseStakeoutDivisionLogic
        /// </summary>
        BaseStakeoutDivisionLogic Data { get; set; }

        #region public instance constructor

        /// <summary>
        /// CogoDivisionPointsSelectMapViewのインスタンスを生成します
        /// </summary>
        public CogoDivisionPointsSelectMapView(BaseStakeoutDivisionLogic data) : base(data.DataCenter)
        {
            // Initialize runs before Data is set; it builds empty lists and does not use the
            // logic.
            Initialize();
            Data = data;
            ViewTitle = App.Properties.Resources.MainMenu_Cogo_Division;
            LayoutType = LayoutType.Normal;
        }

        /// <summary>
        /// 画面の初期化を行います。
        /// </summary>
        void Initialize()
        {
            // ViewList and ViewListTop start empty and nothing in this class adds rows to them;
            // the choices are shown on the map.
            ViewList = new List<BaseViewObject>();

            ViewListTop = new List<BaseViewObject>();
            ViewListTopBackColor = Color.Empty;

            // ForMapList
            ListMapData = new List<MapData>();
        }

        /// <summary>
        /// Map座標等のデータリスト
        /// </summary>
        List<MapData> ListMapData { get; set; }

        /// <summary>
        /// CAD図面で選択されたEntityをチェック　（もし選ばれたら、ターゲット座標リストのCheckedフラグセットを入れ替わる）
        /// </summary>
        /// <param name="entList">CAD図面で選択されたEntityリスト</param>
        /// <param name="me">マウスイベント情報</param>
        public bool SetEntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {
            // A null hit list returns false; any other list returns true, whether or not a tap
            // matched a recorded entity.
            if (entList == null)
                return false;

            // Hits are checked in order, and entities with no record in ListMapData are skipped
            // with continue so a later hit in the same tap can still match.
            foreach (CadEntity ent in entList)
            {
                if(ent != null){
                    // もし点座標をタッチ
                    if (ent.Type == CadEntity.EntityType.Point)
                    {
                        CadPointEntity pt = (ent as CadPointEntity);
                        if (!ListMapData.Exists((MapData m) => m.CadPointEntity == pt))
                            continue;
                        SelectPointEntity(pt);
                        // Only the first matching point or icon in the hit list is handled, so one tap
                        // toggles at most one division point.
                        break;
                    }
                    // もし点座標をタッチ
                    else if (ent.Type == CadEntity.EntityType.Icon)
                    {
                        CadIconEntity pt = (ent as CadIconEntity);
                        if (!ListMapData.Exists((MapData m) => m.CadIconEntity == pt))
                            continue;
                        SelectIconEntity(pt);
                        break;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Linear search of the records by reference; SetEntitySelected has already confirmed that
        /// a record for this point exists.
        /// </summary>
        private void SelectPointEntity(CadPointEntity pt)
        {
            // Entityの座標が見つかる
            foreach (MapData mapData in this.ListMapData)
            {
                if(pt == mapData.CadPointEntity)
                {
                    // Map、ListViewのFlagが入れ替え
                    ChangeListViewItem(mapData);

                    // CADマップのチェックマーク再描写
                    ReDrawSelectIcon(mapData);

                    // 音を出力
                    Sound.Play(Sound.CommonSound.Pic);
                    
                    // 検索から終了（１回タッチありの場合）
                    return;
                }
            }
        }

        /// <summary>
        /// Matches against the icon currently held by a record; since ReDrawSelectIcon replaces the
        /// icon on each toggle, an icon deleted earlier can no longer match.
        /// </summary>
        private void SelectIconEntity(CadIconEntity it)
        {
            // Entityの座標が見つかる
            foreach (MapData mapData in this.ListMapData)
            {
                if (it == mapData.CadIconEntity)
                {
                    // Map、ListViewのFlagが入れ替え
                    ChangeListViewItem(mapData);

                    // CADマップのチェックマーク再描写
                    ReDrawSelectIcon(mapData);

                    // 音を出力
                    Sound.Play(Sound.CommonSound.Pic);

                    // 検索から終了（１回タッチありの場合）
                    return;
                }
            }
        }

        /// <summary>
        /// ListViewのCheckedフラグが入れ替え（CAD側で使用）  
        /// </summary>
        /// <param name="mapData">入れ替えのMapData情報</param>
        private void ChangeListViewItem(MapData mapData)
        {
            // The new state is taken from the record, which DrawData set equal to the
            // StakeoutInfo's flag; for example an unchecked record with Index 2 becomes checked
            // and the StakeoutInfo found for index 2 is set to true.
            mapData.Checked = !mapData.Checked;
            // The entry is looked up by the index stored when the map was drawn.
            StakeoutInfo divPointItem = Util.Find(Data.StakeoutInfos, mapData.Index);
            if (divPointItem != null)
            {
                divPointItem.Checked = mapData.Checked;
            }
        }

        /// <summary>
        /// CADマップのチェックマーク再描写
        /// </summary>
        /// <param name="mapData">重書するのMapData情報</param>
        private void ReDrawSelectIcon(MapData mapData)
        {
            // 前のチェックマーク削除
            if (mapData.CadIconEntity != null)
            {
                // The old icon is deleted before a new one is drawn so each point carries one
                // check mark, and the record then holds the new entity that the next tap must hit.
                CadDraw.DeleteIcon(mapData.CadIconEntity);
                mapData.CadIconEntity = null;
            }

            // 新しいのチェックマーク描画
            Size size = new Size(30, 30);
            // The mark is drawn at the record's coordinate at 30 by 30, as CheckOn when checked
            // and CheckOff otherwise.
            if (mapData.Checked == true)
            {
                mapData.CadIconEntity = CadDraw.DrawIcon(Resource.Drawable.CheckOn, mapData.Coord, size);
            }
            else
            {
                mapData.CadIconEntity = CadDraw.DrawIcon(Resource.Drawable.CheckOff, mapData.Coord, size);
            }
        }

        /// <summary>
        /// 演算を実行します。
        /// </summary>
        public List<SurveyCoordinate> DoWork()
        {
            // Same rule as the list view: null for a null logic, a null list or an empty list, and
            // an empty list when entries exist but none is checked.
            List<SurveyCoordinate> calcCoordinates = null;
            BaseStakeoutDivisionLogic data = Data;
            if (data != null)
            {
                if (data.StakeoutInfos != null)
                {
                    foreach (StakeoutInfo item in data.StakeoutInfos)
                    {
                        if (calcCoordinates == null)
                        {
                            calcCoordinates = new List<SurveyCoordinate>();
                        }

                        if (item.Checked == true)
                        {
                            calcCoordinates.Add(item.TargetCoordinate);
                        }
                    }
                }
            }
            return calcCoordinates;
        }

        #endregion

        #region *** CAD Control関連の処理 ***

        /// <summary>
        /// CAD図面を読み込み
        /// </summary>
        public override void OnCadControlDrawBase(CadControl cadControl)
        {
            try
            {
                // The base drawing runs first and then the division points; an exception from
                // either is shown through MesBox.ShowUnexpected instead of leaving the method.
                base.OnCadControlDrawBase(cadControl);
                DrawData(cadControl);
        
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        private void DrawData(CadControl cadControl)
        {
            // Nothing is drawn when there are no stakeout infos, no control or no record list.
            if (Data.StakeoutInfos != null && cadControl != null && ListMapData != null)
            {
                // Records are cleared and the layer is deleted and recreated so a redraw leaves no
                // duplicate points or stale records; the new CadDraw bound to this control is the
                // one ReDrawSelectIcon and OnDeleteLayer use later.
                ListMapData.Clear();
                CadDraw = new CadDraw(cadControl);
                CadDraw.DeleteLayer(m_LayerName);
                CadDraw.CreateLayer(m_LayerName);
                List<StakeoutInfo> plist = Data.StakeoutInfos;
                int maxi = plist.Count;
                for (int index = 0; index < maxi; ++index)
                {
                    StakeoutInfo divPointItem = Util.Find(plist, index);
                    if (divPointItem != null)
                    {
                        MapData mapData = new MapData();
                        // The yellow point is stored as the tap target; the Icon_CoordCalc point
                        // drawn at the same coordinate on the next line has no record, so
                        // SetEntitySelected skips taps that hit it.
                        mapData.CadPointEntity = CadDraw.DrawPoint(divPointItem.TargetCoordinate, AppResources.GetImage(Resource.Drawable.PointYellow));
                        CadDraw.DrawPoint(divPointItem.TargetCoordinate, AppResources.GetImage(Resource.Drawable.Icon_CoordCalc));
                        mapData.Coord = divPointItem.TargetCoordinate;
                        // The loop index is stored so ChangeListViewItem can find the same
                        // StakeoutInfo again.
                        mapData.Index = index;
                        mapData.Checked = divPointItem.Checked;
                        ReDrawSelectIcon(mapData);
                        ListMapData.Add(mapData);
                    }
                }
                List<Coordinate> list = new List<Coordinate>();
                foreach (StakeoutInfo point in plist)
                    list.Add(point.TargetCoordinate.Coordinate);
                // The view is zoomed to fit the coordinates of all entries in plist.
                CadDraw.ZoomWindow(list);
            }
        }

        /// <summary>
        /// CADレイヤーを削除
        /// </summary>
        public override void OnDeleteLayer(CadControl cadControl)
        {
            try
            {
                base.OnDeleteLayer(cadControl);
                // The layer is removed through the CadDraw created by DrawData.
                CadDraw.DeleteLayer(m_LayerName);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// データを選択
        /// </summary>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            // Returns false without adding anything to viewList.
            return false;
        }

        public override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me, EventHandler func)
        {
            // なにもしません。
        }

        /// <summary>
        /// CAD図面上のチェックマーク（指定した座標用）
        /// </summary>
        class MapData
        {
            /// <summary>
            /// Defaults are index 0, unchecked, an empty SurveyCoordinate and no entities; DrawData
            /// sets the index, flag, coordinate and point, and ReDrawSelectIcon sets the icon.
            /// </summary>
            public MapData()
            {
                Index = 0;
                Checked = false;
                Coord = new SurveyCoordinate();
                CadIconEntity = null;
                CadPointEntity = null;
            }
            public int Index { get; set; }
            public bool Checked { get; set; }
            public SurveyCoordinate Coord { get; set; }
            public CadIconEntity CadIconEntity { get; set; }
            public CadPointEntity CadPointEntity { get; set; }

        }


        #region *** OKボタン有効判定 ***

        /// <summary>
        /// OKボタン有効判定
        /// </summary>
        public bool IsOKEnabled
        {
            get
            {
                if (Data != null)
                {
                    if (Data.StakeoutInfos != null)
                    {
                        // Becomes true once any StakeoutInfo is checked, whether it was toggled on
                        // the map or in the list view.
                        return Data.StakeoutInfos.Exists((StakeoutInfo input) => (input.Checked));
                    }
                }

                return false;
            }
        }
        #endregion
        #endregion
    }
}
