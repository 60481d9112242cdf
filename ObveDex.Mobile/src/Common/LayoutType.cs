namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// Layout a view is shown with.
    /// </summary>
    public enum LayoutType
    {
        Normal = 0,
        Setting,
        SubMenu,
        MainMenu,
        List,
        List2,
        Matrix2x3,
    }
}
