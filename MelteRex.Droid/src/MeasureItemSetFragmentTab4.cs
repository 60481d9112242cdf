/*
 * Builds the view for the fourth measurement-item tab, passing index 3,
 * GlobalData.IsMeasureEditable and Normal mode.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class MeasureItemSetFragmentTab4 : BaseMeasureItemSetFragment
    {
        /// <summary>閲覧用</summary>
        protected override BaseMeasureItemSetView OnSetInstanse()
        {
            return new BaseMeasureItemSetView(3, GlobalData.IsMeasureEditable, BaseMeasureItemPrmIO.ModeType.Normal);
        }
    }
}
