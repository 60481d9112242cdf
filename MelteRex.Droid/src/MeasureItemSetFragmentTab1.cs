/*
 * Builds the view for the first measurement-item tab, passing index 0,
 * GlobalData.IsMeasureEditable and Normal mode.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class MeasureItemSetFragmentTab1 : BaseMeasureItemSetFragment
    {
        /// <summary>閲覧用</summary>
        protected override BaseMeasureItemSetView OnSetInstanse()
        {
            return new BaseMeasureItemSetView(0, GlobalData.IsMeasureEditable, BaseMeasureItemPrmIO.ModeType.Normal);
        }
    }
}
