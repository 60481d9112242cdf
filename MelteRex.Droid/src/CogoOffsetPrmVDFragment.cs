/*
 * Vertical-parameter step of a three-dimensional offset calculation, opened from
 * CogoOffsetPrmFragment. After DoWork(false) succeeds, it stores the target coordinate in
 * GlobalData.CogoLogic as a line or curve offset and then opens the result tabs.
 */
using System;
using Android.App;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// Cogo→座標計算 設定入力(入力前のチェック)
    /// </summary>
    public class CogoOffsetPrmVDFragment : BaseReferencePositionFragment
    {
        override protected BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {            
            return new StakeoutOffsetPrmVDView(GlobalData.StakeoutOffsetLogic);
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

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);

                if (Instance is StakeoutOffsetPrmVDView view)
                {
                    if (view.DoWork(false))
                    {
                        var pointType = (GlobalData.StakeoutOffsetLogic.DataType == BaseStakeoutOffsetLogic.Data_Type.Line)
                            ? CogoLogic.CogoType.OffsetLine //直線オフセット
                            : CogoLogic.CogoType.OffsetCurve; //曲線オフセット

                        // Line data gives OffsetLine; any other DataType gives OffsetCurve.
                        GlobalData.CogoLogic.SetCoordCalc(view.StakeoutInfo.TargetCoordinate, pointType);
                        // The result screen's back target is the plane parameter screen,
                        // CogoOffsetPrmFragment, not this one.
                        GlobalData.CogoLogic.BackPageType = typeof(CogoOffsetPrmFragment);
                        StartFragmentEx(typeof(CogoResultTabFragment));
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
