/*
 * Draws the cross-section coordinates onto a road CAD control and supplies its option menu. Each
 * draw renders the center line, recreates this view's layer, plots the ListXSec entries as green
 * points, draws the stations and zooms to the full extent; OnDeleteLayer removes the same layer.
 * This view provides no detail data, and selecting an entity has no effect.
 */
using Android.Graphics.Drawables;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;
namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 横断データ編集画面CADの表示データクラスです
    /// </summary>
    public class DataEditXSectionMapView : BaseCoordSelectMapView
    {
        #region Private Const

        /// <summary>
        /// One layer name shared by drawing and OnDeleteLayer, so both act on the same layer.
        /// </summary>
        private static string LayerName { get { return "XSecCoord"; } }

        #endregion Private Const

        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataEditXSectionMapView(DataCenter dataCenter)
            : base(dataCenter)
        {
        }

        #endregion Constructor

        #region Public Override Properties

        /// <summary>
        /// Builds a one-item menu: the search label mapped to OptionMenuItem.Settings.
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                List<SelectItemData> headerDatas = new List<SelectItemData>();

                SelectItemData.AddMenuItem(AppResources.Communications_Search, OptionMenuItem.Settings, ref headerDatas);

                return headerDatas;
            }
        }
        #endregion Public Override Properties

        #region CADの設定
        /// <summary>
        /// CADへの描画処理を行います。
        /// </summary>
        /// <param name="cadcontrol"></param>
        public override void OnCadControlDrawBase(CadControl cadcontrol)
        {
            // Any exception during drawing is shown through MesBox.ShowUnexpected instead of
            // propagating to the CAD control.
            try
            {
                // A control that is not a RoadCadControl, or a missing DataCenter, makes the call
                // do nothing.
                RoadCadControl roadcadcontrol = cadcontrol as RoadCadControl;
                if (this.DataCenter != null && roadcadcontrol != null)
                {
                    this.RoadCadControl = roadcadcontrol;

                    this.RoadCadControl.DrawCenterLine(this.DataCenter);

                    CadDraw cadDraw = new CadDraw(roadcadcontrol);
                    // Deleting before creating lets a repeated draw start from an empty layer
                    // instead of stacking duplicate points.
                    cadDraw.DeleteLayer(LayerName);
                    cadDraw.CreateLayer(LayerName);

                    // センター座標情報
                    DrawPointData(cadDraw);

                    // 基準点描画
                    roadcadcontrol.DrawStation(this.DataCenter);

                    // Zoom runs last so the extent includes the points and stations just drawn.
                    roadcadcontrol.ZoomExtent();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// CADへの描画処理を行います。
        /// </summary>
        /// <param name="cadDraw"></param>
        private bool DrawPointData(CadDraw cadDraw)
        {
            // Returns false when there is nothing to draw on or no ListXSec; the loop stops at the
            // first missing entry.
            if (cadDraw != null && DataCenter.CoordinateControlList.ListXSec != null)
            {
                int listxseccount = DataCenter.CoordinateControlList.ListXSec.Count;
                for (int count = 0; count < listxseccount; count++)
                {
                   DbCoordinate dbCoordinate = DataCenter.CoordinateControlList.ListXSec.Find(count);
                    if (dbCoordinate == null)
                    {
                        break;
                    }

                    // Each point carries its name, coordinate value, CoordID and FCode, and is
                    // drawn with the green point image.
                    cadDraw.DrawPoint(dbCoordinate.PointCtrl.PointName, dbCoordinate.CoordValue, dbCoordinate.CoordID,
                        AppResources.GetImage(Resource.Drawable.PointGreen), dbCoordinate.PointCtrl.FCode);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes only this view's layer; a null control is ignored.
        /// </summary>
        public override void OnDeleteLayer(CadControl cadControl)
        {
            if (cadControl != null)
            {
                CadDraw cadDraw = new CadDraw(cadControl);
                cadDraw.DeleteLayer(LayerName);
            }
        }
        #endregion

        #region Base Map View

        /// <summary>
        /// This map has no detail rows, so it reports failure for every index.
        /// </summary>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            return false;
        }
        #endregion Base Map View

        #region CAD イベント処理

        /// <summary>
        /// Entity selection has no effect on this view.
        /// </summary>
        public override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me, EventHandler func)
        {
        }
        #endregion CAD イベント処理
    }
}
