/*
 * Base for the BP input screens. OnStart shows the OK button. OK awaits the view's OnDoWork and
 * closes the screen with the current ParcelableData, but only when Instance is a
 * BaseRoadCenterLineInputView and OnDoWork returns true.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using MelteRex.Droid;

namespace MelteRex.Droid
{
    /// <summary>
    /// 中心線平面線形入力(出力)画面
    /// </summary>
    public abstract class BaseRoadCenterLineInputBPFragment : BaseReferencePositionFragment
    {
        //========================================================================
        // 継承メソッド
        //========================================================================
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

        /// <summary>
        /// This is an async void handler, so an exception thrown before or after the await is
        /// caught by this try and shown through MesBox.
        /// </summary>
        protected async override void OnButtonOKClick(object sender, System.EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);

                BaseRoadCenterLineInputView RoadCenterLine = Instance as BaseRoadCenterLineInputView;
                // A missing or differently typed view counts as failure, so the screen stays open.
                bool okFlag = (RoadCenterLine != null);
                if (okFlag)
                {
                    okFlag = await RoadCenterLine.OnDoWork();
                }
                if (okFlag)
                {
                    Finish(ParcelableData);
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

}
