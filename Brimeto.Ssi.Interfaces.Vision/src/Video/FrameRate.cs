namespace Brimeto.Ssi.Interfaces.Vision.Video
{
    /// <summary>
    /// Frame rates of a video stream in frames per second.
    /// </summary>
    public enum FrameRate
    {
        /// <summary>
        /// Each value equals its frames per second, so casting gives the rate, e.g. Fps25 is 25.
        /// </summary>
        Fps1 = 1,
        Fps3 = 3,
        Fps5 = 5,
        Fps10 = 10,
        Fps15 = 15,
        Fps20 = 20,
        Fps25 = 25,

        /// <summary>
        /// Other names of the frame rates above, as their callers write them.
        /// </summary>
        Fps01 = Fps1,
        Fps03 = Fps3,
        Fps05 = Fps5,
    }
}
