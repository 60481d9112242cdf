/*
 * Reuses the curve offset parameter screen for division curves, bound to the division logic's
 * StakeoutCurveOffsetLogic.
 */
using Android.Content;
using Android.Views;
using Android.Widget;

namespace ObveDex.Mobile.App
{
    public class StakeoutDivisionCurvePrmView : StakeoutCurveOffsetPrmView
    {
		public StakeoutDivisionCurvePrmView(StakeoutDivisionCurveLogic data) : base(data.StakeoutCurveOffsetLogic)
		{

		}
	}

}
