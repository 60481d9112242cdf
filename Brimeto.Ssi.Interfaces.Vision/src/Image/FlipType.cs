namespace Brimeto.Ssi.Interfaces.Vision.Image
{
    /// <summary>
    /// Type of flipping images.
    /// </summary>   
    public enum FlipType
    {
        /// <summary>
        /// Images are not modified to be upside down.
        /// </summary>
        NotFlipped,

        /// <summary>
        /// Images are flipped in horizontal and vertical direction.
        /// It means the camera is mounted upside down.
        /// </summary>
        HorizontalAndVertical,

        /// <summary>
        /// Other name of <see cref="NotFlipped"/>, as its callers write it.
        /// </summary>
        None = NotFlipped,
    }
}
