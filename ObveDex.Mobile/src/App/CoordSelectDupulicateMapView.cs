/*
 * Draws the points of a named road centre line on the map and maps a tapped point back to its
 * cumulative distance. DrawPoint fetches the positions into PointList and draws a labelled point
 * plus a green icon for each one, tagging both with DataHandle = index + 1024. SetEntitySelected
 * scans the picked entities for point entities and subtracts the same offset to find the PointList
 * entry, storing its CumulativeDist. DrawPoint must therefore run before selection, and the 1024
 * offset must stay the same in both places.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 座標選択画面（点名重複＞マップ）
    /// </summary>
    public class CoordSelectDupulicateMapView :  BaseCoordSelectMapView
    {
        /// <summary>
        /// 中心線点情報リスト
        /// </summary>
        List<RoadPosition> PointList { get; set; }

        /// <summary>
        /// 距離
        /// </summary>
        public Distance CumulativeDist { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンタデータ</param>
        public CoordSelectDupulicateMapView(DataCenter dataCenter) : base(dataCenter)
        {
            ViewTitle = App.Properties.Resources.CommonMenuItem_CoordSelect;
            // Map picking is set to look for centre-line points.
            SearchPointType = CoordSelectModule.Type.CenterPoint;
        }

        /// <summary>
        /// CAD初期化後描画処理
        /// </summary>
        /// <param name="cadcontrol">CAD</param>
        public override void OnCadControlDrawBase(ObveDex.Mobile.Cad.CadControl cadcontrol)
        {
            try
            {
                // The layer is created only after base drawing succeeds and the road CAD control
                // exists. Any exception from either step is shown as an unexpected error instead
                // of propagating.
                base.OnCadControlDrawBase(cadcontrol);
                if (RoadCadControl != null)
                {
                    CreateLayer();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 中心線の座標を座標スナップの点の中から描画する
        /// </summary>
        /// <param name="pointName">中心線名</param>
        public void DrawPoint(string pointName)
        {
            // PointList is replaced on every call, so selection always resolves against the most
            // recently drawn line. Every point is labelled with the centre-line name, not its own
            // name.
            PointList = RoadUtility.GetNumberPointOnCenterLineDuplicate(DataCenter, pointName);
            DrawPointMain(CadDraw, pointName, PointList);
        }
        private static bool DrawPointMain(CadDraw cadDraw, string pointName, List<RoadPosition> pointList)
        {
            if (pointList != null && cadDraw != null)
            {
                for (int index = 0; index < pointList.Count; index++)
                {
                    RoadPosition pt = Util.Find(pointList, index);
                    if (pt != null)
                    {
                        // The handle encodes the list index. Index 0 gets 1024 and index 5 gets
                        // 1029, and SetEntitySelectedMain subtracts 1024 to recover it.
                        cadDraw.DrawPoint(pointName, pt.CenterCoord).DataHandle = index + 1024;
                        cadDraw.DrawIcon(Resource.Drawable.PointGreen, pt.CenterCoord).DataHandle = index + 1024;
                    }
                }
                // The method returns true even when the list is empty and nothing was drawn.
                return true;
            }
            return false;
        }

         /// <summary>
        /// マップ上の座標を選択する
        /// </summary>
        public bool SetEntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {
            if (entList != null)
            {
                foreach (CadEntity ent in entList)
                {
                    if (ent.Type == CadEntity.EntityType.Point)
                    {
                        CadPointEntity ex = ent as CadPointEntity;
                        if (ex != null)
                        {
                            CadPointEntity pt = ex;
                            // The first point entity that resolves to a PointList entry decides
                            // the selection; later entities are ignored.
                            if (SetEntitySelectedMain(pt))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 選択処理
        /// </summary>
        /// <param name="pt">点</param>
        /// <returns>選択対象の場合true</returns>
        private bool SetEntitySelectedMain(CadPointEntity pt)
        {
            // The handle is turned back into a list index. When Util.Find returns null,
            // CumulativeDist is reset to DataEmpty, so a failed pick clears the earlier value.
            RoadPosition data = Util.Find(PointList, pt.DataHandle - 1024);
            CumulativeDist = data != null ? data.CumulativeDist : Distance.DataEmpty;
            return data != null;
        }
    }
}
