/*
 * Two display element kinds: text is 0, bitmap is 1.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum DisplayElementTypeProxy
    {
        DET_Text = 0,
        DET_Bitmap = 1
    }
}
