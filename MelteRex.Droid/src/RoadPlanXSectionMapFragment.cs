/*
 * Shows a road-plan cross section drawn in the CAD image view. The view instance comes from the
 * shared RoadPlanData. When the base class requests the next draw, DrawXSection has the view draw
 * its current Index into the image view's cross-section CAD control. The controls are then
 * rebound.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace MelteRex.Droid
{
    /// <summary>
    /// Fragment[RoadPlanXSectionMapFragment] 道路座標-平面図-詳細点座標画面を制御するクラスです。
    /// </summary>
    public class RoadPlanXSectionMapFragment : BaseXSectionMapFragment
    {
        #region 実装

        /// <summary>
        /// [RoadPlanXSectionMapView]の実装オブジェクトを生成します。
        /// </summary>
        /// <param name="dataCenter">[DataCenter]クラスの実装オブジェクト</param>
        /// <returns>生成した[RoadPlanXSectionMapView]の実装オブジェクト</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // The dataCenter parameter is not used. The shared view in RoadPlanData is returned so
            // the map shows the same state as the other road-plan screens.
            return GlobalData.JobLogic.RoadPlanData.RoadPlanXSectionMapView;
        }

        /// <summary>
        /// [Fragment]の処理が開始される直前の処理を行います。
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // Base button visibility is applied only when the section is not user-made.
                if ((this.Instance as RoadPlanXSectionMapView).IsUserXSection == false)
                {
                    base.OnVisibleButton();
                }
            }
            catch (Exception ex)
            {
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
                return;
            }
        }

        /// <summary>
        /// CAD描画を行います。
        /// </summary>
        /// <param name="cadControlImageView"></param>
        protected override void OnCadControlDrawNext(CadControlImageView cadControlImageView)
        {
            try
            {
                // Drawing happens only when Instance is a RoadPlanXSectionMapView. The boolean
                // returned by DrawXSection is not checked, and the controls are reinitialised
                // whenever drawing is attempted.
                if (this.Instance is RoadPlanXSectionMapView dataInstance)
                {
                    //コマンド表示
                    DrawXSection(GlobalData.DataCenter, dataInstance, cadControlImageView);

                    ////値を再セット
                    this.ReinitializeControls(this.Instance);
                }
            }
            catch (Exception ex)
            {
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
            }

        }

        /// <summary>
        /// CAD描画処理
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="instance"></param>
        /// <param name="cadControlImageView"></param>
        /// <returns></returns>
        private static bool DrawXSection(DataCenter dataCenter, BaseDetailMapView instance, CadControlImageView cadControlImageView)
        {
            // Returns false when the image view or the instance is null. It also returns false
            // when the image view has no XSectionCadControl, or when the instance is not a
            // RoadPlanXSectionMapView. Otherwise the result of DrawElement is returned.
            if (cadControlImageView != null &&
                instance != null)
            {
                XSectionCadControl cadControl = cadControlImageView.XSectionCadControl;
                RoadPlanXSectionMapView itemInstance = instance as RoadPlanXSectionMapView;

                if (cadControl != null &&
                    itemInstance != null)
                {

                    // The control is passed by ref, so DrawElement may replace the local
                    // cadControl reference. The image view's own property is not reassigned here.
                    return itemInstance.DrawElement(dataCenter, itemInstance.Index, ref cadControl);

                }
            }
            return false;
        }

        #endregion 実装
    }

}
