/*
 * Builds the view for the second measurement-item tab, passing index 1,
 * GlobalData.IsMeasureEditable and Normal mode.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class MeasureItemSetFragmentTab2 : BaseMeasureItemSetFragment
    {
        /// <summary>閲覧用</summary>
        protected override BaseMeasureItemSetView OnSetInstanse()
        {
            return new BaseMeasureItemSetView(1, GlobalData.IsMeasureEditable, BaseMeasureItemPrmIO.ModeType.Normal);
        }
    }
}
