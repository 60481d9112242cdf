/*
 * This settings screen, opened from the resection selection screens, shows AppSettUserInstallView.
 * On OK the view's DoWork runs, then the shared resection parameters are re-read so that later
 * screens see the new values.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class StationResectionPointSettingsFragment : BaseInitSettFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new AppSettUserInstallView();
        }

        #region メソッド
        /// <summary>
        /// [OK]ボタン押しイベント
        /// </summary>
        public override void OnDoWork()
        {
            try
            {
                var view = Instance as AppSettUserInstallView;
                if (view != null)
                {
                    view.DoWork();
                }
                // Re-read even when the view is missing.
                GlobalData.StationResectionPointLogicData.Prm.Read();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }
}
