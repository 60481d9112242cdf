/*
 * Parameter input screen that comes before the curve offset reference position. It shows a
 * StakeoutCurveOffsetPrmView over the shared curve offset logic. OK moves on to
 * CogoCurveOffsetReferencePositionFragment, through plain StartFragment, only when the view's
 * DoWork returns true.
 */
using System;
using Android.App;
using Android.Widget;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// Cogo→曲線計算 設定入力(入力前のチェック)
    /// </summary>
    public class CogoCurvePrmFragment : BaseFragment
    {
        override protected BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new StakeoutCurveOffsetPrmView(GlobalData.StakeoutOffsetLogic as StakeoutCurveOffsetLogic);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                this.VisibleButtonOK = true;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override async void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);
                bool isParamOK = false;

                if (Instance is StakeoutCurveOffsetPrmView view)
                {
                    // A false result leaves the user on this screen with nothing else changed.
                    isParamOK = await view.DoWork();
                    if (isParamOK)
                        StartFragment(typeof(CogoCurveOffsetReferencePositionFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
