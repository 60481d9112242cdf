using System;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Bits of a build form's Attributes that the XML import sets: where the form starts, ends or lies
    /// in between, and whether the cross section changes there.
    /// </summary>
    [Flags]
    public enum BuildFormAttributes
    {
        Start = 1,
        End = 2,
        Intermediate = 4,
        Change = 8,
    }
}
