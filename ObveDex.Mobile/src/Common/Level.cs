namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// Survey class of a traverse: the public classes 1 to 4 (and the 2nd-class variant) and two
    /// user-defined classes.
    /// </summary>
    public enum Level
    {
        Class1 = 0,
        Class2,
        Class22,
        Class3,
        Class4,
        User1,
        User2,
    }
}
