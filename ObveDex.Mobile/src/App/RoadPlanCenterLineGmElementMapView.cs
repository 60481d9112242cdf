/*
 * Draws one centerline element on the road map, highlighted over the whole road. GetData only
 * confirms that an element exists at the given index. Before each draw, the control draws the
 * coordinates, centerline and stations, then the element chosen by the base class's Index, and
 * zooms to that element. Deleting layers removes only the element layer, so the base drawing
 * remains. Direct entity selection does nothing here.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Cad;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 道路CenterLine要素地図ビュー
    /// </summary>
    public class RoadPlanCenterLineGmElementMapView : BaseRoadPlanDetailMapView
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">設計データ群</param>
        /// <param name="data">追加データ</param>
        public RoadPlanCenterLineGmElementMapView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data, CadControl.Type.Road)
        {
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// ポップアップメニュー（地図）を返す
        /// </summary>
        public override List<SelectItemData> PopupMenuMap
        {
            get
            {
                // The map popup offers the base class's rotate, scale and point-name menu.
                return GetPopupMenuMap_RotateScalePointName();
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// データ取得(親から呼ばれる)
        /// </summary>
        /// <param name="data">追加データ</param>
        /// <param name="index">取得するデータのインデックス</param>
        /// <param name="viewList">格納先</param>
        /// <returns>true:表示期待値に達した, false:表示期待値に達していない</returns>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            var roadPlanCenterLineGmElementData = RoadPlanCenterLineGmElementData.GetInstance(data);

            if (roadPlanCenterLineGmElementData != null)
            {
                // Nothing is added to the view list. The element only has to exist in GmElemList
                // for the index to count as valid.
                if (Util.Find(roadPlanCenterLineGmElementData.GmElemList, index) != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Cad画面描画開始前呼び出し
        /// </summary>
        /// <param name="cadcontrol">cad画面コントロールクラス</param>
        public override void OnCadControlDrawBase(CadControl cadcontrol)
        {
            try
            {
                // The cast returns null for a non-road control, and nothing is drawn in that case.
                var roadCadControl = cadcontrol as RoadCadControl;
                if (roadCadControl != null)
                {
                    // The base layers are drawn first so the element is drawn on top of them.
                    DrawBase(DataCenter, ref roadCadControl);
                    DrawElement(DataCenter, Index, ref roadCadControl);
                }
            }
            catch (Exception ex)
            {
                // Any drawing error is shown to the user and not rethrown, so the screen stays
                // open.
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 基本情報を描画
        /// </summary>
        /// <param name="dataCenter">設計値</param>
        /// <param name="roadCadControl">Cadコントロールクラス</param>
        /// <returns>true:OK / false:NG</returns>
        private bool DrawBase(DataCenter dataCenter, ref RoadCadControl roadCadControl)
        {
            if (dataCenter != null && roadCadControl != null)
            {
                // 座標点
                roadCadControl.DrawCoordinate(dataCenter, dataCenter.RoadCadControl);
                // Coordinate points are drawn but their layer is hidden straight away.
                roadCadControl.VisibleCoorinateLayer = false;

                // センターライン
                roadCadControl.DrawCenterLine(dataCenter);

                // 路線点
                roadCadControl.DrawStation(dataCenter);

                return true;
            }
            return false;
        }

        /// <summary>
        /// 要素を描画する
        /// </summary>
        /// <param name="dataCenter">設計値</param>
        /// <param name="index">描画する要素</param>
        /// <param name="roadCadControl">Cadコントロールクラス</param>
        /// <returns>true:OK / false:NG</returns>
        public bool DrawElement(DataCenter dataCenter, int index, ref RoadCadControl roadCadControl)
        {
            if (dataCenter != null && roadCadControl != null)
            {
                // CADコントロールに描画
                Coordinate ptMin = new Coordinate();
                Coordinate ptMax = new Coordinate();
                // DrawElement fills ptMin and ptMax by ref, and they are the area used for the
                // zoom below.
                roadCadControl.DrawElement(dataCenter, index, ref ptMin, ref ptMax);

                // The view zooms to the element's area and then out by 20, so the element sits
                // inside the frame and does not touch its edges.
                roadCadControl.ZoomWindow(ptMin, ptMax);
                roadCadControl.ZoomOut(20);

                return true;
            }
            return false;
        }

        /// <summary>
        /// 指定位置のエンティティを取得（選択可能の場合のみ）
        /// </summary>
        /// <param name="entList">選択したエンティティ格納先</param>
        /// <param name="me">マウスイベントデータ</param>
        /// <param name="func">選択完了後のイベント関数(エンティティ選択しない場合はCall)</param>
        public override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me, EventHandler func)
        {
            //ここはCALL発生させず,TouchViewでCAD画面から呼ばれるのを待つ。
        }
        
        /// <summary>地図に設計値・点データを削除する</summary>
        /// <param name="cadControl">地図表示Control</param>
        public override void OnDeleteLayer(CadControl cadControl)
        {
            try
            {
                var roadCadControl = cadControl as RoadCadControl;
                if (roadCadControl != null)
                {
                    // Only the element layer is removed. The coordinate, centerline and station
                    // layers stay for the next element.
                    roadCadControl.DeleteLayer_Element();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }
}
