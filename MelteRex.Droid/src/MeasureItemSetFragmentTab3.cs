/*
 * Builds the view for the third measurement-item tab, passing index 2,
 * GlobalData.IsMeasureEditable and Normal mode.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class MeasureItemSetFragmentTab3 : BaseMeasureItemSetFragment
    {
        /// <summary>閲覧用</summary>
        protected override BaseMeasureItemSetView OnSetInstanse()
        {
            return new BaseMeasureItemSetView(2, GlobalData.IsMeasureEditable, BaseMeasureItemPrmIO.ModeType.Normal);
        }
    }
}
