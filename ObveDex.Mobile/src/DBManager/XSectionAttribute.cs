using System;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Bits of a cross section's Attributes. The XML import marks every design section DesignChange,
    /// with FixedPointNo when it lies on a whole station and CalculatePointNo when it lies between
    /// stations; the screens leave design sections as they are.
    /// </summary>
    [Flags]
    public enum XSectionAttribute
    {
        FixedPointNo = 1,
        CalculatePointNo = 2,
        DesignChange = 1073741824,
    }
}
