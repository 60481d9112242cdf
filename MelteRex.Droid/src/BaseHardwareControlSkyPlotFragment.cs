/*
 * Relays satellite updates from a GNSS control to derived sky-plot fragments. Derived types assign
 * the GNSSControl property (the list fragment does so while creating its view). OnResume
 * subscribes to that control's SatellitesUpdate event and OnPause unsubscribes, so this handler
 * only runs between a resume and the matching pause. The handler casts the event's sender to
 * SatelliteInfo and passes each non-null result to the abstract OnSatellitesUpdate.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// スカイプロットFragment基底クラス
    /// </summary>
    public abstract class BaseHardwareControlSkyPlotFragment : BaseReferencePositionFragment
    {
        #region fields

        #endregion

        #region properties

        /// <summary>
        /// GNSSコントロール
        /// </summary>
        protected GNSSControl GNSSControl { get; set; }

        #endregion

        #region method

        /// <summary>
        /// 衛星情報更新イベント（派生側で実装）
        /// </summary>
        /// <param name="satelliteInfo"></param>
        protected abstract void OnSatellitesUpdate(SatelliteInfo satelliteInfo);

        #endregion

        #region  コンストラクタ

        #endregion

        #region  イベント処理

        /// <summary>
        /// Resumeイベント発生時の処理
        /// </summary>
        public override void OnResume()
        {
            try
            {
                base.OnResume();
                // The property is read once into a local, so the null check and the subscription
                // use the same instance. If it is still null here, nothing is subscribed and the
                // derived class receives no updates.
                var gnssControl = GNSSControl;
                if (gnssControl != null)
                {
                    gnssControl.SatellitesUpdate += gnssControl_SatellitesUpdate;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 衛星情報更新イベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void gnssControl_SatellitesUpdate(object sender, EventArgs e)
        {
            try
            {
                // The satellite data arrives as the event's sender, not in the EventArgs. A sender
                // of any other type is dropped without notice.
                var satelliteInfo = sender as SatelliteInfo;
                if (satelliteInfo != null)
                {
                    OnSatellitesUpdate(satelliteInfo);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Pauseイベント発生時の処理
        /// </summary>
        public override void OnPause()
        {
            try
            {
                base.OnPause();
                var gnssControl = GNSSControl;
                if (gnssControl != null)
                {
                    // This removes the same method that OnResume added, which keeps each
                    // resume/pause pair balanced. Repeated cycles therefore do not stack duplicate
                    // handlers on the event.
                    gnssControl.SatellitesUpdate -= gnssControl_SatellitesUpdate;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion

        #region  プロセス定義

        #endregion
    }
}
