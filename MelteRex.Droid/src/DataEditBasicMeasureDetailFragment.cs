/*
 * Detail screens that show either one record of computed measurement results or one point chosen
 * for deletion. Each fragment supplies its view and shows the base detail buttons when started.
 * The measurement views come ready from GlobalData.DataEditLogic. The deletion view is built over
 * GlobalData.DataEditCoordDetailLogic and opens at the index passed in the parcel.
 */
using System;

using Android.OS;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;

namespace MelteRex.Droid
{
    /// <summary>
    /// 計測計算結果の表示画面を表す Fragment クラスを表します。
    /// </summary>
    public class DataEditBasicMeasureDetailFragment : BaseDetailFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // The view comes ready from the shared edit logic; the dataCenter argument is not
            // used.
            return GlobalData.DataEditLogic.GetDataEditBasicMeasureDetailView();
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                this.OnVisibleButton();
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }

    /// <summary>
    /// 計測計算結果の表示画面を表す Fragment クラスを表します。
    /// </summary>
    public class DataEditBasicMeasureStationDetailFragment : BaseDetailFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // Same as above, but for the station-level result view.
            return GlobalData.DataEditLogic.GetDataEditBasicMeasureStationDetailView();
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                this.OnVisibleButton();
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }

    /// <summary>
    /// 点削除の詳細を表す Fragment クラスを表します。
    /// </summary>
    public class CoordDeleteDetailFragment : BaseDetailFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // GlobalData.DataEditCoordDetailLogic must already be set when this screen opens; the
            // list tab of the deletion screen creates it and loads the deletion list just before
            // starting this fragment.
            return new CoordDeleteDetailView(GlobalData.DataEditCoordDetailLogic);
        }

        protected override void OnGetParcelableData()
        {
            try
            {
                base.OnGetParcelableData();

                // Index comes from the parcel sent by the list tab and can be -1 when no row
                // matched. With no parcel or no view, the selection is left unchanged.
                this.ParcelableData = GetParcelableExtra();
                if (this.ParcelableData != null)
                {
                    CoordDeleteDetailView view = Instance as CoordDeleteDetailView;
                    if (view != null)
                    {
                        view.SelectedIndex = this.ParcelableData.Index;
                    }
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                this.OnVisibleButton();
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }
}
