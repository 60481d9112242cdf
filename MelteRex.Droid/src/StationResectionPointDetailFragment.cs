/*
 * This detail screen shows one resection entry from the shared
 * GlobalData.StationResectionPointLogicData. It reads the index its caller passed and gives it to
 * the view as SelectedIndex. It then shows its buttons when it starts.
 */
using Android.Content;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class StationResectionPointDetailFragment : BaseDetailFragment
    {
        #region メソッド
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new StationResectionPointDetailView(GlobalData.StationResectionPointLogicData);
        }

        /// <summary>
        /// 引き渡しデータを取得する
        /// </summary>
        protected override void OnGetParcelableData()
        {
            try
            {
                // The view is fetched before the base call; if either it or the passed data is
                // null, SelectedIndex keeps its previous value.
                var view = Instance as StationResectionPointDetailView;

                base.OnGetParcelableData();
                this.ParcelableData = this.GetParcelableExtra();
                if ((this.ParcelableData != null) && (view != null))
                {
                    view.SelectedIndex = this.ParcelableData.Index;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // Runs after the base start so the button visibility set there is applied last.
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
