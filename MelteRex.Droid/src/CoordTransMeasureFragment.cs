/*
 * GNSS measurement screen for one coordinate-transformation point. It builds a GNSS measuring view
 * on the shared GNSS control and the globally selected survey coordinate, and keeps the data
 * passed from the previous screen. On OK it either adds a new point or edits the point at the
 * passed index. If that succeeds, it returns to the transformation tab screen; if not, it stays
 * open. When the screen closes, the view is asked to revert its settings before the base teardown
 * runs.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    /// <summary>座標変換観測Fragment</summary>
    public class CoordTransMeasureFragment : BaseMeasureGNSSFragment
    {
        /// <summary>Viewの取得</summary>
        /// <param name="dataCenter">データセンター</param>
        /// <returns>View</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new CoordTransPointMeasureGNSSView(dataCenter, GlobalData.GNSSControl, GlobalData.SelectData.SurveyCoordinate);
        }

        /// <summary>前画面より受け取ったデータ処理</summary>
        protected override void OnGetParcelableData()
        {
            try
            {
                // The stored data may be null, and OnButtonOKClicked treats null the same as a
                // negative index.
                ParcelableData = GetParcelableExtraEx();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>OKボタンが押された時の処理</summary>
        /// <param name="sender">送信元のView</param>
        /// <param name="e">EventArgs</param>
        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);
                CoordTransPointMeasureGNSSView input = Instance as CoordTransPointMeasureGNSSView;
                if (input != null)
                {
                    bool result = false;
                    // Without a point index from the previous screen (none, or the rover settings
                    // screen's passed-on data) the point is added as new; with one, that point is edited.
                    if (ParcelableData == null || ParcelableData.Index < 0)
                    {
                        result = input.DoWork();
                    }
                    else
                    {
                        // For example, a passed index of 2 makes DoEdit work on point 2, while an
                        // index of -1 falls into the add branch above.
                        result = input.DoEdit(ParcelableData.Index);
                    }
                    if (result)
                    {
                        // BackToFragment returns to the existing tab screen, unlike the
                        // StartFragmentEx calls used to move forward elsewhere; on a false result
                        // this screen stays as it is.
                        BackToFragment(typeof(CoordTransTabFragment));
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>画面を閉じる時の処理</summary>
        public override void OnDestroy()
        {
            try
            {
                CoordTransPointMeasureGNSSView input = Instance as CoordTransPointMeasureGNSSView;
                if (input != null)
                {
                    // SettingRevert runs before base.OnDestroy, while Instance is still available
                    // through the cast above.
                    input.SettingRevert();
                }
                base.OnDestroy();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
