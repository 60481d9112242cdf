/*
 * Base for the other center line input screens. When parcel data arrives, it copies the ID and
 * Index into the view. OnStart shows the OK button. OK awaits the view's OnDoWork and finishes
 * with the fragment's ParcelableData when that succeeds.
 */
using Android.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    /// <summary>
    /// 中心線平面線形入力(出力)画面
    /// </summary>
    public abstract class BaseRoadCenterLineInputFragment : BaseReferencePositionFragment
    {
        //========================================================================
        // 継承メソッド
        //========================================================================
        protected override void OnGetParcelableData()
        {
            try
            {
                base.OnGetParcelableData();

                BaseRoadCenterLineInputView RoadCenterLine = Instance as BaseRoadCenterLineInputView;
                if (RoadCenterLine != null)
                {
                    // The parcel is read only when Instance is a BaseRoadCenterLineInputView;
                    // otherwise ParcelableData keeps whatever value it had.
                    ParcelableData = GetParcelableExtra();

                    // Without a parcel the view gets ID 0 and Index -1.
                    RoadCenterLine.ID = ParcelableData != null ? ParcelableData.ID : 0;
                    RoadCenterLine.Index = ParcelableData != null ? ParcelableData.Index : -1;
                }

            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected async override void OnButtonOKClick(object sender, System.EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);

                BaseRoadCenterLineInputView RoadCenterLine = Instance as BaseRoadCenterLineInputView;
                // A null or differently typed view leaves okFlag false, so the screen does not
                // close.
                bool okFlag = (RoadCenterLine != null);
                if (okFlag)
                {
                    okFlag = await RoadCenterLine.OnDoWork();
                }
                if (okFlag)
                {
                    // The ParcelableData held by the fragment is handed back to the caller.
                    Finish(ParcelableData);
                    return;
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

}
