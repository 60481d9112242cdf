/*
 * Map screen that draws one plane alignment element on the CAD control. When the CAD control asks
 * for drawing on moving to the next screen, the fragment hands the shared DataCenter, the current
 * view and the CAD image view to DrawElement. DrawElement passes the element at the view's Index
 * to the view's own drawing routine. Start-up matches the detail screens: base start, then
 * OnVisibleButton.
 */
using System;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// 平面線形要素現示画面制御
    /// </summary>
    public class RoadPlanCenterLineGmElementMapFragment : BaseSelectMapPrevNextFragment
    {
        #region 内部メソッド

        /// <summary>
        /// Viewのインスタンス作成
        /// </summary>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.JobLogic.RoadPlanData.RoadPlanCenterLineGmElementMapView;
        }

        /// <summary>
        /// [描画]
        /// 次画面に進む時、選択要素を描画
        /// </summary>
        protected override void OnCadControlDrawNext(CadControlImageView cadControlImageView)
        {
            try
            {
                var view = Instance as RoadPlanCenterLineGmElementMapView;
                if (view != null)
                {
                    DrawElement(GlobalData.DataCenter, view, cadControlImageView);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 選択した要素を描画する。
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="instance">表示中のビュー</param>
        /// <param name="cadControlImageView">描画先のCAD</param>
        /// <returns>true正常に表示できた  false異常があり表示できない</returns>
        private static bool DrawElement(DataCenter dataCenter, BaseDetailMapView instance, CadControlImageView cadControlImageView)
        {
            // Returns false without drawing when the image view or its RoadCadControl is missing,
            // or when the view is null or not a RoadPlanCenterLineGmElementMapView; otherwise the
            // view's result is returned.
            if (cadControlImageView != null && instance != null)
            {
                var cad = cadControlImageView.RoadCadControl;
                var view = instance as RoadPlanCenterLineGmElementMapView;
                if (cad != null && view != null)
                {
                    // instance.Index picks which element is drawn; cad is passed by ref, so the
                    // view's routine may replace the local reference.
                    return view.DrawElement(dataCenter, instance.Index, ref cad);
                }
            }
            return false;
        }

        /// <summary>
        /// フラグメントが開始される時に呼ばれる
        /// </summary>
        public override void OnStart()
        {
            try
            {
                // 親処理
                base.OnStart();

                // 前データ・次データボタン非表示処理
                OnVisibleButton();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }
}
