/*
 * Shows the whole road plan on the map and lets the user pick a coordinate from it. GetData always
 * reports no list data, so the screen is map-only. Each draw puts coordinates, centerline and
 * stations on the road control. It also creates a fresh coordinate selector bound to that control.
 * SetEntitySelected and the Coordinate property go through that selector, and the toast text
 * formats whatever coordinate it holds. Layers are left in place when the view is removed.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// CenterLine出力・全体図ビュー
    /// </summary>
    public class RoadPlanCenterLineMapAllView : BaseRoadPlanDetailMapView
    {
        #region プロパティ
        /// <summary>座標選択</summary>
        private CoordSelectMapView CoordSelectMapView { get; set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">設計データ群</param>
        /// <param name="data">追加データ</param>
        public RoadPlanCenterLineMapAllView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data, CadControl.Type.Road)
        {
            ViewTitle = Resources.RoadManagerMap_All;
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
            // The view has no detail rows, so it never reports that the expected data was reached.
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
                var roadCadControl = cadcontrol as RoadCadControl;
                if (roadCadControl != null)
                {
                    // Only the base layers are drawn; no element is highlighted on this overall
                    // map.
                    DrawBase(DataCenter, ref roadCadControl);
                }
            }
            catch (Exception ex)
            {
                // Drawing errors are reported to the user and then swallowed.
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
                // The coordinate layer is drawn but hidden, just as on the element map.
                roadCadControl.VisibleCoorinateLayer = false;

                // センターライン
                roadCadControl.DrawCenterLine(dataCenter);

                // 路線点
                roadCadControl.DrawStation(dataCenter);

                // A new selector replaces any earlier one on every draw, so a coordinate picked
                // before a redraw is dropped.
                this.CoordSelectMapView = new CoordSelectMapView(dataCenter);
                this.CoordSelectMapView.CadDraw = new CadDraw(roadCadControl);

                return true;
            }
            return false;
        }

        /// <summary>
        /// 指定位置のエンティティを取得（選択可能の場合のみ）
        /// </summary>
        /// <param name="entList">選択したエンティティ格納先</param>
        /// <param name="me">マウスイベントデータ</param>
        public bool SetEntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {
            // Returns false until DrawBase has run at least once, because the selector does not
            // exist before then.
            return this.CoordSelectMapView != null && this.CoordSelectMapView.SetEntitySelected(entList, me, true);
        }

        /// <summary>
        /// Toast（表示）用文字列作成
        /// </summary>
        protected override string OnCreateShowToastMessage()
        {
            // The toast is empty when no selector exists or nothing has been picked.
            if (this.Coordinate != null)
            {
                var r = new CoordinateResources();
                return BaseCoordSelectMapView.ToStringCoordinate(this.Coordinate, r);
            }
            return string.Empty;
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

        /// <summary>地図に設計値・画面描画データを削除する</summary>
        /// <param name="cadControl">地図表示Control</param>
        public override void OnDeleteLayer(CadControl cadControl)
        {
            // 道路情報はクリアしない。
        }
        #endregion

        #region プロパティ
        /// <summary>座標</summary>
        public SurveyCoordinate Coordinate
        {
            // Null until the first draw creates the selector; after that it returns whatever the
            // selector currently holds.
            get { return this.CoordSelectMapView != null ? this.CoordSelectMapView.Coordinate : null; }
        }

        /// <summary>
        /// ポップアップメニュー（地図）を返す
        /// </summary>
        public override List<SelectItemData> PopupMenuMap
        {
            get
            {
                // The same rotate, scale and point-name menu as the element map.
                return GetPopupMenuMap_RotateScalePointName();
            }
        }
        #endregion
    }
}
