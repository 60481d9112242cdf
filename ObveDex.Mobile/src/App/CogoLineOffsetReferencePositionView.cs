/*
 * Reuses the stakeout line-offset reference position screen for COGO, with an option menu that is
 * always empty and is built fresh on each read.
 */
namespace ObveDex.Mobile.App
{
    using System.Collections.Generic;
    using ObveDex.Mobile.Common;

    public class CogoLineOffsetReferencePositionView : StakeoutLineOffsetReferencePositionView
    {
        public CogoLineOffsetReferencePositionView(StakeoutLineOffsetLogic data)
            : base(data)
        {
        }

        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                return new List<SelectItemData>();
            }
        }
    }
}
