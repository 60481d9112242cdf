namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// SelectItemData.GetMenuItem in the form the screens call it on the sender of a menu event.
    /// </summary>
    public static class MenuItemExtension
    {
        public static bool GetMenuItem<T>(this object sender, out T menuItem) where T : struct
        {
            menuItem = default(T);
            return SelectItemData.GetMenuItem(sender, ref menuItem);
        }
    }
}
