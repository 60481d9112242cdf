/*
 * DoEvents has an empty body, so calls to it return at once.
 */
namespace ObveDex.Mobile.App
{
    class _Application
    {
        public static void DoEvents()
        {
        }
    }
}
