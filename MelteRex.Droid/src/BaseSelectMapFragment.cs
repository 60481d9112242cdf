/*
 * Abstract base for a map screen hosting a CAD drawing view: it picks the CAD control matching the
 * view's CadControlType, shows a map scale text after every paint, restores and saves the zoom
 * window across resume and pause, and applies popup-menu display toggles persisted through
 * CadControlPrmIO. The drawing view arrives in OnCadControlInitialize and is kept in
 * CadControlImageView, so each later handler checks it for null. IsTimered is raised by the CAD
 * timer callback and cleared by entity selection, and derived screens can read it. The search
 * point type comes from the launching extra and defaults to ControlPoint.
 */
using MelteRex.Droid;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Cad;

namespace MelteRex.Droid
{
    /// <summary>
    /// 座標系選択（地図）画面 BaseFragment処理クラス。
    /// </summary>
    public abstract class BaseSelectMapFragment : BaseReferencePositionFragment
    {
        /// <summary>
        /// RoadCadControlを取得
        /// </summary>
        protected RoadCadControl RoadCadControl { get; set; }

        /// <summary>
        /// CadControlImageViewを取得
        /// </summary>
        protected CadControlImageView CadControlImageView { get; set; }
        
        /// <summary>
        /// タイマー開始されたかどうか
        /// </summary>
        protected bool IsTimered { get; private set; }

        /// <summary>
        /// 検索ポイント種別
        /// </summary>
        protected CoordSelectModule.Type SearchPointType { get; set; }

        #region overrideメソッド

        /// <summary>
        /// 前画面からのパラメータを取得する
        /// </summary>
        protected override void OnGetParcelableData()
        {
            try
            {
                //前画面からの値を一旦取得
                base.OnGetParcelableData();
                // Set before the view check so SearchPointType has a value even when Instance is
                // not a BaseDetailMapView; ParcelableData is then left as the base call set it.
                SearchPointType = CoordSelectModule.Type.ControlPoint;
                //入力情報の取得
                BaseDetailMapView view = Instance as BaseDetailMapView;
                if (view != null)
                {
                    // GetSearchPointType replaces ParcelableData with the launching extra; the
                    // fragment's copy of the type then mirrors the view's.
                    view.SearchPointType = this.GetSearchPointType();
                    SearchPointType = view.SearchPointType;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Reloads ParcelableData from the launching extra and casts its Int to the enum; with no
        /// extra the type is ControlPoint.
        /// </summary>
        private CoordSelectModule.Type GetSearchPointType()
        {
            this.ParcelableData = GetParcelableExtraEx();
            if (this.ParcelableData != null)
            {
                return (CoordSelectModule.Type)this.ParcelableData.Int;
            }
            return CoordSelectModule.Type.ControlPoint;
        }

        /// <summary>
        /// 描画画面のサーフェイス変更後に呼び出す処理
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント情報</param>
        protected override void OnCadControlInitialize(object sender, EventArgs e)
        {
            try
            {
                base.OnCadControlInitialize(sender, e);
                CadControlImageView image = sender as CadControlImageView;
                BaseDetailMapView view = Instance as BaseDetailMapView;
                if (image != null && view != null)
                {
                    // Kept for the paint, resume, pause and menu handlers, which use it only after
                    // a null check.
                    this.CadControlImageView = image;
                    image.CadControlInitialize(view.CadControlType);
                    // The timer callback is the virtual OnCadControlTimer, so an override in a
                    // derived screen receives the ticks.
                    image.SetOnTimer(OnCadControlTimer);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// CadControlを取得
        /// </summary>
        /// <param name="cadControlImageView">描画ビュー</param>
        /// <param name="cadControlType">CadControl種別</param>
        /// <returns>種別に対応するCadControl</returns>
        protected static CadControl GetCadControl(CadControlImageView cadControlImageView, CadControl.Type cadControlType)
        {
            // CENTER_LINE and PLAN share the road control; any other type, or a null view, yields
            // null, which each caller checks before use.
            if(cadControlImageView != null)
            {
                switch (cadControlType)
                {
                    case CadControl.Type.CENTER_LINE:
                        return cadControlImageView.RoadCadControl;
                    case CadControl.Type.PLAN:
                        return cadControlImageView.RoadCadControl;
                    case CadControl.Type.VERTICAL:
                        return cadControlImageView.VerticalCadControl;
                    case CadControl.Type.XSECTION:
                        return cadControlImageView.XSectionCadControl;
                }
            }

            return null;
        }

        /// <summary>
        /// CadControl timer event
        /// </summary>
        /// <param name="sender">発生源</param>
        /// <param name="e">イベント</param>
        protected virtual void OnCadControlTimer(object sender, EventArgs e)
        {
            // Stays true until the next entity selection clears it.
            IsTimered = true;
        }

        /// <summary>
        /// CadControl entity selected event
        /// </summary>
        /// <param name="entList">Entity List</param>
        /// <param name="me">MouseEvent</param>
        protected override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {
            base.OnCadControlEntitySelected(entList, me);
            // Cleared after the base handler, so a selection resets the timer flag for the
            // following click.
            IsTimered = false;
        }

        /// <summary>
        /// 描画画面の描画完了後に呼び出す処理
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント情報</param>
        protected override void OnCadControlPaint(object sender, EventArgs e)
        {
            try
            {
                base.OnCadControlPaint(sender, e);
                BaseDetailMapView view = Instance as BaseDetailMapView;
                if (view != null)
                {
                    // The scale label is recomputed after every paint from the control's current
                    // scale.
                    CadControl cadControl = GetCadControl(CadControlImageView, view.CadControlType);
                    if (cadControl != null)
                    {
                        string scale = GetMapScale(cadControl.GetCurrentScale());
                        this.SetMapScale(scale);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Turns the control's current scale into display text. Zero, infinite or NaN gives an
        /// empty string. Otherwise the scale is multiplied by 130; products below 1 go to
        /// AppResources.ToString with 0.1, and larger ones are truncated to a multiple of 1, 10 or
        /// 100 for the bands below 100, below 1000, and the rest. Example: 2.5 × 130 = 325 falls in
        /// the 100–1000 band and becomes 320. A negative product fails the first three bands and
        /// takes the 100 branch.
        /// </summary>
        private static string GetMapScale(double input)
        {
            if (input == 0 ||
                double.IsInfinity(input) ||
                double.IsNaN(input))
            {
                return string.Empty;
            }
            const int SCREENDPI = 130;
            Distance scaleDistance = (Distance)(input * SCREENDPI);
            if (0 <= scaleDistance && scaleDistance < 1)
            {
                return AppResources.ToString(scaleDistance, 0.1);
            }
            else if (1 <= scaleDistance && scaleDistance < 100)
            {
                return ToString(scaleDistance, 1);
            }
            else if (100 <= scaleDistance && scaleDistance < 1000)
            {
                return ToString(scaleDistance, 10);
            }
            else
            {
                return ToString(scaleDistance, 100);
            }
        }

        /// <summary>
        /// Truncates the value down to a whole multiple of range before formatting: 47.8 with range
        /// 1 gives 47, and 325 with range 10 gives 32.5, then 32, then 320.
        /// </summary>
        private static string ToString(Distance input, double range)
        {
            input = (Distance)((int)(double)(input / (Distance)range) * range);
            return AppResources.ToString(input, 1);
        }

        /// <summary>
        /// 画面の活性化時動作定義
        /// </summary>
        public override void OnResume()
        {
            try
            {
                base.OnResume();

                var instance = Instance as BaseDetailMapView;
                if (instance != null)
                {
                    // Each resume redraws the base and visible layers, which OnPause removes again
                    // with OnDeleteLayer.
                    var cadControl = GetCadControl(CadControlImageView, instance.CadControlType);
                    if (cadControl != null)
                    {
                        instance.OnCadControlDrawBase(cadControl);
                        instance.OnCadControlVisibleLayer(cadControl);
                    }
                    // The saved plan window is applied only when SaveZoomRange is on and an
                    // earlier pause has stored a window.
                    if (cadControl != null && GlobalData.ZoomRange != null &&
                        instance.CadControlType == CadControl.Type.PLAN &&
                        SaveZoomRange)
                    {
                        // A pending zoom-extent request takes precedence over the saved window:
                        // the flag is consumed here by resetting it to false, and the saved window
                        // is skipped for this one resume.
                        if (GlobalData.DataCenter.IsZoomExtendReqest)
                        {
                            GlobalData.DataCenter.IsZoomExtendReqest = false;
                        }
                        else
                        {
                            cadControl.ZoomWindow(GlobalData.ZoomRange[0], GlobalData.ZoomRange[1]);
                        }
                    }
                    // Cross-section views use their own saved window, with no zoom-extent check.
                    if (cadControl != null && GlobalData.ZoomRangeXSection != null &&
                        instance.CadControlType == CadControl.Type.XSECTION &&
                        SaveZoomRange)
                    {
                        cadControl.ZoomWindow(GlobalData.ZoomRangeXSection[0], GlobalData.ZoomRangeXSection[1]);
                    }
                    if (CadControlImageView != null)
                    {
                        // Painting restarts after the zoom is set and stops again in OnPause.
                        CadControlImageView.StartPaint();
                    }

                }   
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
                // Unlike the other handlers, a failure here also closes the screen.
                FinishFragment();
            }
        }

        /// <summary>
        /// 画面の非活性時動作定義
        /// </summary>
        public override void OnPause()
        {
            try
            {
                base.OnPause();

                BaseDetailMapView view = Instance as BaseDetailMapView;
                if (view != null)
                {
                    CadControl cadControl = GetCadControl(CadControlImageView, view.CadControlType);
                    if (cadControl != null)
                    {
                        if (view.CadControlType == CadControl.Type.PLAN &&
                            SaveZoomRange)
                        {
                            // Stored globally, so the next resume of a screen with the same view
                            // type can restore it; its first two entries are what OnResume passes
                            // to ZoomWindow.
                            GlobalData.ZoomRange = cadControl.GetCurrentViewport();
                        }
                        if (view.CadControlType == CadControl.Type.XSECTION &&
                            SaveZoomRange)
                        {
                            GlobalData.ZoomRangeXSection = cadControl.GetCurrentViewport();
                        }
                        // Layer removal and StopPaint happen only when a control matched the view
                        // type; the toast is cancelled regardless.
                        view.OnDeleteLayer(cadControl);
                        if (CadControlImageView != null)
                        {
                            CadControlImageView.StopPaint();
                        }
                    }
                }
                MesBox.ShowToastCancel();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ポップアップメニュー クリック時動作定義。
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント情報</param>
        protected override void OnPopupMenuMap_ItemClick(object sender, EventArgs e)
        {
            try
            {
                base.OnPopupMenuMap_ItemClick(sender, e);

                if (CadControlImageView != null)
                {
                    BaseDetailMapView view = Instance as BaseDetailMapView;
                    if (view != null)
                    {
                        CadControl cadControl = GetCadControl(CadControlImageView, view.CadControlType);
                        // roadcad is null whenever the selected control is not a RoadCadControl,
                        // and the Coord and XSection toggles then do nothing.
                        RoadCadControl roadcad = cadControl as RoadCadControl;
                        CadControlPrmIO cadControlPrmIO = GlobalData.DataCenter.CadControlPrmIO;
                        // Rotate is only the initial value; GetMenuItem replaces it when it
                        // recognises the item.
                        BaseDetailMapView.PopupMenuMapItem def = BaseDetailMapView.PopupMenuMapItem.Rotate;
                        if (SelectItemData.GetMenuItem<BaseDetailMapView.PopupMenuMapItem>(sender, ref def))
                        {
                            switch (def)
                            {
                                //画面回転
                                case BaseDetailMapView.PopupMenuMapItem.Rotate:
                                    CadControl_Rotate(ref cadControl, ref cadControlPrmIO);
                                    break;

                                //縮尺表示
                                case BaseDetailMapView.PopupMenuMapItem.Scale:
                                    CadControl_VisibleScale(ref cadControlPrmIO);
                                    break;

                                //点名表示
                                case BaseDetailMapView.PopupMenuMapItem.PointName:
                                    CadControl_VisiblePointName(ref cadControl, ref cadControlPrmIO);
                                    break;

                                //座標表示
                                case BaseDetailMapView.PopupMenuMapItem.Coord:
                                    CadControl_VisibleCoordinate(ref roadcad, ref cadControlPrmIO);
                                    break;

                                //横断表示
                                case BaseDetailMapView.PopupMenuMapItem.XSection:
                                    CadControl_VisibleXSection(ref roadcad, ref cadControlPrmIO);
                                    break;

                                //図詳細表示
                                case BaseDetailMapView.PopupMenuMapItem.Detail:
                                    CadControl_VisibleDetail(ref cadControlPrmIO);
                                    break;
                            }

                            // The edited parameters are stored back on the data center after any
                            // recognised item, even when the chosen toggle had no control to act
                            // on.
                            GlobalData.DataCenter.CadControlPrmIO = cadControlPrmIO;
                        }
                    }
                }            
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// CadControlクリック時地図種別用ポップアップを表示
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント情報</param>
        protected override void OnMapPropertyClicked(object sender, EventArgs e)
        {
            try
            {
                var popupMenu = new CustomPopupMenu(this.Activity, sender);
                var view = Instance as BaseDetailMapView;
                if (view != null)
                {
                    popupMenu.Show(SetPopupMenuMapClick(view.PopupMenuMap));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion

        #region ポップアップメニュー

        /// <summary>
        /// 画面回転：０度→９０度→１８０度→２７０度
        /// </summary>
        protected void CadControl_Rotate(ref CadControl cadControl, ref CadControlPrmIO cadControlPrmIO)
        {
            if (cadControl != null)
            {
                CadControl.Rotation rotation = CadControl.Rotation.FORWARD;
                MapInfo.Direction direction = MapInfo.Direction.NORTH;

                // Advances one step per call: FORWARD→RIGHT→REVERSED→LEFT→FORWARD, with the
                // direction label NORTH→EAST→SOUTH→WEST in step; an unrecognised current rotation
                // resets to FORWARD/NORTH.
                switch(cadControl.CurrentRotation)
                {
                    case CadControl.Rotation.FORWARD:
                        rotation = CadControl.Rotation.RIGHT;
                        direction = MapInfo.Direction.EAST;
                        break;

                    case CadControl.Rotation.RIGHT:
                        rotation = CadControl.Rotation.REVERSED;
                        direction = MapInfo.Direction.SOUTH;
                        break;

                    case CadControl.Rotation.REVERSED:
                        rotation = CadControl.Rotation.LEFT;
                        direction = MapInfo.Direction.WEST;
                        break;

                    case CadControl.Rotation.LEFT:
                        rotation = CadControl.Rotation.FORWARD;
                        direction = MapInfo.Direction.NORTH;
                        break;
                }

                cadControl.SetRotation(rotation);
                this.SetMapDirection(direction);
                // The new rotation is both applied to the control and written to the persisted
                // parameters.
                cadControlPrmIO.Rotation = rotation;
                cadControlPrmIO.Write();
            }
        }

        /// <summary>
        /// 点名表示：ON/OFF
        /// </summary>
        protected void CadControl_VisiblePointName(ref CadControl cadControl, ref CadControlPrmIO cadControlPrmIO)
        {
            if (cadControl != null && cadControlPrmIO != null)
            {
                // Toggles from the control's current state, not the saved flag, so the saved value
                // follows what is on screen.
                cadControlPrmIO.PointName = !cadControl.ShowPointName;
                cadControl.SetShowPointName(cadControlPrmIO.PointName);
                cadControlPrmIO.Write();
            }
        }

        /// <summary>
        /// 座標表示：ON/OFF
        /// </summary>
        protected void CadControl_VisibleCoordinate(ref RoadCadControl cadControl, ref CadControlPrmIO cadControlPrmIO)
        {
            if (cadControl != null && cadControlPrmIO != null)
            {
                // Unlike the point-name toggle, this one flips the saved flag and pushes it to the
                // control, passing the current SearchPointType along.
                cadControlPrmIO.Coordinate = !cadControlPrmIO.Coordinate;
                cadControl.SetVisibleCoordinateLayer(cadControlPrmIO.Coordinate, this.SearchPointType);
                cadControlPrmIO.Write();
            }
        }

        /// <summary>
        /// 横断表示：ON/OFF
        /// </summary>
        protected void CadControl_VisibleXSection(ref RoadCadControl cadControl, ref CadControlPrmIO cadControlPrmIO)
        {
            if (cadControl != null && cadControlPrmIO != null)
            {
                // Flips from the control's VisibleXSectionAll, so the saved flag follows the
                // visible state.
                cadControlPrmIO.XSection = !cadControl.VisibleXSectionAll;
                cadControl.VisibleXSectionAll = cadControlPrmIO.XSection;
                cadControlPrmIO.Write();
            }
        }

        /// <summary>
        /// 縮尺表示：ON/OFF
        /// </summary>
        protected void CadControl_VisibleScale(ref CadControlPrmIO cadControlPrmIO)
        {
            if (cadControlPrmIO != null)
            {
                // Only the scale label's visibility changes; the CAD control itself is not
                // touched.
                cadControlPrmIO.Scale = !cadControlPrmIO.Scale;
                this.SetVisibleMapScale(cadControlPrmIO.Scale);
                cadControlPrmIO.Write();
            }
        }

        /// <summary>
        /// 図詳細表示：ON/OFF
        /// </summary>
        protected void CadControl_VisibleDetail(ref CadControlPrmIO cadControlPrmIO)
        {
            if (cadControlPrmIO != null)
            {
                // Only the saved flag is flipped and written; no view is updated in this method.
                cadControlPrmIO.Detail = !cadControlPrmIO.Detail;
                cadControlPrmIO.Write();
            }
        }
        #endregion
        /// <summary>
        /// ズーム範囲を保存するかどうか
        /// </summary>
        protected virtual bool SaveZoomRange { get; set; } = true;
    }
}
