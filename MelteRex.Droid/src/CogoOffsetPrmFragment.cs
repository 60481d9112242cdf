/*
 * Offset parameter screen for COGO coordinate calculation, over the shared
 * GlobalData.StakeoutOffsetLogic. After DoWork(false) succeeds, a three-dimensional offset goes on
 * to the vertical-parameter screen. Otherwise the target coordinate goes straight to
 * GlobalData.CogoLogic as a line or curve offset, and the result tabs open.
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
    public class CogoOffsetPrmFragment : BaseReferencePositionFragment
    {
        override protected BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {            
            return new StakeoutOffsetPrmView(GlobalData.StakeoutOffsetLogic);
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

                if (Instance is StakeoutOffsetPrmView view)
                {
                    if (view.DoWork(false))
                    {
                        // Only Three_Dimentiaon needs the extra vertical input; every other
                        // dimension is finished here.
                        if (GlobalData.StakeoutOffsetLogic.Dimention == Dimention.Three_Dimentiaon)
                        {
                            this.StartFragment(typeof(CogoOffsetPrmVDFragment));
                        }
                        else
                        {
                            // A line offset is logged as a line offset,
                            // a curve offset as a curve offset.
                            var pointType = (GlobalData.StakeoutOffsetLogic.DataType == BaseStakeoutOffsetLogic.Data_Type.Line)
                                ? CogoLogic.CogoType.OffsetLine //直線オフセット
                                : CogoLogic.CogoType.OffsetCurve; //曲線オフセット

                            // The point type follows DataType: Line gives OffsetLine, any other
                            // type gives OffsetCurve.
                            GlobalData.CogoLogic.SetCoordCalc(view.StakeoutInfo.TargetCoordinate, pointType); 
                            // Records this screen as the page the result view returns to.
                            GlobalData.CogoLogic.BackPageType = typeof(CogoOffsetPrmFragment);
                            StartFragmentEx(typeof(CogoResultTabFragment));
                        }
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
