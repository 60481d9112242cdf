namespace MelteRex.Droid
{
    /// <summary>
    /// The list of searched points to delete. Its callers name only the kinds of list it opens
    /// with, which they hand on in ParcelableData.Int.
    /// </summary>
    public class CoordDeleteSearchedListFragment
    {
        public enum DeleteType
        {
            // The reference job's points: the list type that reads the reference job.
            Control_List = (int)ObveDex.Mobile.App.CoordSelectModule.Type.AllPointControl,
        }
    }
}
