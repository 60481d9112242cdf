using System;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Bit of a cross section's Attributes that attaches it to the design data, so that it is exported
    /// with the construction history. It is the bit that the XML import sets on design sections
    /// (XSectionAttribute.DesignChange).
    /// </summary>
    [Flags]
    public enum XsectAttr
    {
        ATTACH = (int)XSectionAttribute.DesignChange,
    }
}
