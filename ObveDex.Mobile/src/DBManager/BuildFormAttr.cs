using System;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Bits of a build form's Attributes that choose where the form is written in the construction-
    /// history export: forms with composed points, and forms that are form-control targets.
    /// </summary>
    [Flags]
    public enum BuildFormAttr
    {
        COMPOSED_POINT_EXIST = 32,
        FORM_CONTROL_TARGET = 64,
    }
}
