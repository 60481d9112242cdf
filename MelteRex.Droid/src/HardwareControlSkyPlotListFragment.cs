/*
 * List tab of the sky plot. It hands the global GNSS control both to the base class, which
 * subscribes to satellite updates while resumed, and to its list view. Each update is then
 * forwarded to the view, and the controls are refreshed.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// [ハードウェアコントロール]-[スカイプロット]-[リスト] fragment
    /// </summary>
    public class HardwareControlSkyPlotListFragment : BaseHardwareControlSkyPlotFragment
    {
        #region  プロセス定義

        /// <summary>
        /// ViewBaseの派生クラスのインスタンスを生成して返します。
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <returns>クラスのインスタンス</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // Assigning the base property is what lets the base class subscribe in OnResume. If it
            // were left null, no updates would arrive.
            GNSSControl = GlobalData.GNSSControl;
            return new HardwareControlSkyPlotListView(GlobalData.GNSSControl);
        }

        /// <summary>
        /// 衛星情報を更新する
        /// </summary>
        /// <param name="satelliteInfo">SatelliteInfo</param>
        protected override void OnSatellitesUpdate(SatelliteInfo satelliteInfo)
        {
            try
            {
                var view = Instance as HardwareControlSkyPlotListView;
                if (view != null)
                {
                    view.OnSatellitesUpdate(satelliteInfo);

                    // The controls are rebuilt from the instance after the view absorbs the new
                    // data, so the list reflects each update.
                    ReinitializeControls(Instance);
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
